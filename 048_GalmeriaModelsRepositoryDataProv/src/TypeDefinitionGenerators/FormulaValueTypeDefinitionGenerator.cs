/*
 * Wraps an item type definition into one for formula values of that item; the default holds no
 * referenced field ids and an empty string, and the wrapper converter depends only on TItem, not
 * on the item's converter.
 */
using Galmeria.ModelsRepository.DataProvider.EvaluableFields;
using Galmeria.ModelsRepository.DataProvider.TypesConverters;
using Galmeria.Collections.WriteProtected.Constant.List;
using System.Collections.Immutable;

namespace Galmeria.ModelsRepository.DataProvider.TypeDefinitionGenerators;

[TypeDefinitionGenerator]
internal sealed class FormulaValueTypeDefinitionGenerator : ITypeDefinitionGenerator
{
    public ITypeDefinition CreateTypeDefinition<TItem, TItemDto>(ITypeDefinition typeDefinition)
    {
        Guard.ThrowIf.Argument.IsNull(typeDefinition);

        // The id combines this generator's base id with the item's id, and the display name
        // likewise wraps the item's localized name.
        var typeDefinitionId = _baseTypeDefinitionId.Combine(typeDefinition.TypeDefinitionId);

        return new GenericTypeDefinition<FormulaValue<TItem>>(
            new FormulaValue<TItem>(ConstantList<InstanceFieldId>.Empty, string.Empty),
            new FormulaValueDtoConverter<TItem>(),
            typeDefinitionId,
            Resources.Strings.FormulaValueOf(typeDefinition.LocalizedName));
    }

    private readonly TypeDefinitionId _baseTypeDefinitionId = new(new Guid("8C37CFA0-B732-4CB9-B1A7-2F06AF5BCAB9"));
}

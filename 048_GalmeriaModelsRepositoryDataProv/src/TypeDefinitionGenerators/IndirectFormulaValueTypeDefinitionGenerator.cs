/*
 * Wraps an item type definition into one for indirect formula values, whose default holds an empty
 * list of indirect field ids and an empty string; the wrapper converter is built from TItem alone,
 * so the item's DTO converter is not consulted.
 */
using Galmeria.ModelsRepository.DataProvider.EvaluableFields;
using Galmeria.ModelsRepository.DataProvider.TypesConverters;
using Galmeria.Collections.WriteProtected.Constant.List;
using System.Collections.Immutable;

namespace Galmeria.ModelsRepository.DataProvider.TypeDefinitionGenerators;

[TypeDefinitionGenerator]
internal sealed class IndirectFormulaValueTypeDefinitionGenerator : ITypeDefinitionGenerator
{
    public ITypeDefinition CreateTypeDefinition<TItem, TItemDto>(ITypeDefinition typeDefinition)
    {
        Guard.ThrowIf.Argument.IsNull(typeDefinition);

        // Derives the id from this generator's own base id and the item's id.
        var typeDefinitionId = _baseTypeDefinitionId.Combine(typeDefinition.TypeDefinitionId);

        return new GenericTypeDefinition<IndirectFormulaValue<TItem>>(
            new IndirectFormulaValue<TItem>(ConstantList<IndirectInstanceFieldId>.Empty, string.Empty),
            new IndirectFormulaValueDtoConverter<TItem>(),
            typeDefinitionId,
            Resources.Strings.IndirectFormulaValueOf(typeDefinition.LocalizedName));
    }

    private readonly TypeDefinitionId _baseTypeDefinitionId = new(new Guid("4B6ED6BE-C40D-4159-BFEC-9AA26CC7E078"));
}

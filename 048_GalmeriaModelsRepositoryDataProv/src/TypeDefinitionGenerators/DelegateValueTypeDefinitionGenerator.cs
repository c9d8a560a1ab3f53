/*
 * Wraps an item type definition into one for delegated values, whose default points at an empty
 * field id; the wrapper converter is built from TItem alone, so the item definition's own
 * converter is not consulted.
 */
using Galmeria.ModelsRepository.DataProvider.EvaluableFields;
using Galmeria.ModelsRepository.DataProvider.TypesConverters;

namespace Galmeria.ModelsRepository.DataProvider.TypeDefinitionGenerators;

[TypeDefinitionGenerator]
internal sealed class DelegateValueTypeDefinitionGenerator : ITypeDefinitionGenerator
{
    public ITypeDefinition CreateTypeDefinition<TItem, TItemDto>(ITypeDefinition typeDefinition)
    {
        Guard.ThrowIf.Argument.IsNull(typeDefinition);

        // The id combines this generator's fixed base id with the item's id, so the result depends
        // on both.
        var typeDefinitionId = _baseTypeDefinitionId.Combine(typeDefinition.TypeDefinitionId);

        return new GenericTypeDefinition<DelegateValue<TItem>>(
            new DelegateValue<TItem>(InstanceFieldId.Empty),
            new DelegateValueDtoConverter<TItem>(),
            typeDefinitionId,
            Resources.Strings.DelegatedValueOf(typeDefinition.LocalizedName));
    }

    private readonly TypeDefinitionId _baseTypeDefinitionId = new(new Guid("02B286E2-B2F6-4F20-AA3B-E744F33C3A28"));
}

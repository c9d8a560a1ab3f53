/*
 * Builds a dictionary type definition keyed by InstanceId with values of the given item type,
 * converting keys with a fixed InstanceId converter and values with the item definition's
 * converter; its id and display name are derived from the item definition.
 */
using Galmeria.ModelsRepository.DataProvider.TypesConverters;

namespace Galmeria.ModelsRepository.DataProvider.TypeDefinitionGenerators;

[TypeDefinitionGenerator]
internal sealed class DictionaryInstanceIdTypeDefinitionGenerator : ITypeDefinitionGenerator
{
    public ITypeDefinition CreateTypeDefinition<TItem, TItemDto>(ITypeDefinition typeDefinition)
    {
        Guard.ThrowIf.Argument.IsNull(typeDefinition);

        var itemConverter = (IDtoConverter<TItem, TItemDto>)typeDefinition.DtoConverter;

        var converter = new DtoDictionaryConverter<
            InstanceId,
            DtoInstanceId,
            TItem,
            TItemDto>(
                new DtoInstanceIdConverter(),
                itemConverter);

        // Combining with the item's id makes the result depend on which item type the generator
        // was applied to.
        var typeDefinitionId = _baseTypeDefinitionId.Combine(typeDefinition.TypeDefinitionId);

        return new GenericDictionaryTypeDefinition<InstanceId, TItem>(
            converter,
            typeDefinitionId,
            Resources.Strings.DictionaryOf(
                Resources.Strings.InstanceId,
                typeDefinition.LocalizedName));
    }

    private readonly TypeDefinitionId _baseTypeDefinitionId = new(new Guid("E8001035-7480-4980-B6E9-7EF4199B7DD0"));
}

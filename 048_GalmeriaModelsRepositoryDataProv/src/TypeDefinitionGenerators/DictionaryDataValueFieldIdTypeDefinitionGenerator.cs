/*
 * Builds a dictionary type definition keyed by DataValueFieldId whose values are of the given item
 * type; the dictionary converter pairs a fixed key converter with the item definition's own
 * converter, and the id and display name are derived from the item definition.
 */
using Galmeria.ModelsRepository.DataProvider.TypesConverters;

namespace Galmeria.ModelsRepository.DataProvider.TypeDefinitionGenerators;

[TypeDefinitionGenerator]
internal sealed class DictionaryDataValueFieldIdTypeDefinitionGenerator : ITypeDefinitionGenerator
{
    public ITypeDefinition CreateTypeDefinition<TItem, TItemDto>(ITypeDefinition typeDefinition)
    {
        Guard.ThrowIf.Argument.IsNull(typeDefinition);

        // The cast requires TItem and TItemDto to match the item definition's converter, otherwise
        // InvalidCastException is thrown.
        var itemConverter = (IDtoConverter<TItem, TItemDto>)typeDefinition.DtoConverter;

        var converter = new DtoDictionaryConverter<
            DataValueFieldId,
            DtoDataValueFieldId,
            TItem,
            TItemDto>(
                new DtoDataValueFieldIdConverter(),
                itemConverter);

        var typeDefinitionId = _baseTypeDefinitionId.Combine(typeDefinition.TypeDefinitionId);

        return new GenericDictionaryTypeDefinition<DataValueFieldId, TItem>(
            converter,
            typeDefinitionId,
            Resources.Strings.DictionaryOf(
                Resources.Strings.DataValueFieldId,
                typeDefinition.LocalizedName));
    }

    private readonly TypeDefinitionId _baseTypeDefinitionId = new(new Guid("CB367FA0-FAFF-4BFF-8625-68D13A890F34"));
}

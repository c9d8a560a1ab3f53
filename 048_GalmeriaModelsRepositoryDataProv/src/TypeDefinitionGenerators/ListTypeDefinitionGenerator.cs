/*
 * Builds a list type definition for the given item type by wrapping the item definition's DTO
 * converter in a list converter and deriving the id and display name from the item definition.
 */
using Galmeria.ModelsRepository.DataProvider.TypesConverters;

namespace Galmeria.ModelsRepository.DataProvider.TypeDefinitionGenerators;

[TypeDefinitionGenerator]
internal sealed class ListTypeDefinitionGenerator : ITypeDefinitionGenerator
{
    public ITypeDefinition CreateTypeDefinition<TItem, TItemDto>(ITypeDefinition typeDefinition)
    {
        Guard.ThrowIf.Argument.IsNull(typeDefinition);

        var itemConverter = (IDtoConverter<TItem, TItemDto>)typeDefinition.DtoConverter;
        var converter = new DtoListConverter<TItem, TItemDto>(itemConverter);
        var typeDefinitionId = _baseTypeDefinitionId.Combine(typeDefinition.TypeDefinitionId);

        // The item definition's CanUseInCustomFamilies value is passed through as the list's last
        // argument.
        return new GenericListTypeDefinition<TItem>(
            converter,
            typeDefinitionId,
            Resources.Strings.ListOf(typeDefinition.LocalizedName),
            typeDefinition.CanUseInCustomFamilies);
    }

    private readonly TypeDefinitionId _baseTypeDefinitionId = new(new Guid("D32BD552-B687-4AE7-B645-57BFF81FCD74"));
}

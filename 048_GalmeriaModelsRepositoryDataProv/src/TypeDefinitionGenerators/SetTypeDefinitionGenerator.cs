/*
 * Builds a set type definition for the given item type, wrapping the item definition's DTO
 * converter in a set converter and deriving the id and display name from the item definition.
 */
using Galmeria.ModelsRepository.DataProvider.TypesConverters;

namespace Galmeria.ModelsRepository.DataProvider.TypeDefinitionGenerators;

[TypeDefinitionGenerator]
internal sealed class SetTypeDefinitionGenerator : ITypeDefinitionGenerator
{
    public ITypeDefinition CreateTypeDefinition<TItem, TItemDto>(ITypeDefinition typeDefinition)
    {
        Guard.ThrowIf.Argument.IsNull(typeDefinition);

        var itemConverter = (IDtoConverter<TItem, TItemDto>)typeDefinition.DtoConverter;
        var converter = new DtoSetConverter<TItem, TItemDto>(itemConverter);
        var typeDefinitionId = _baseTypeDefinitionId.Combine(typeDefinition.TypeDefinitionId);

        // The last argument is a constant false, whereas the list generator forwards the item's
        // CanUseInCustomFamilies.
        return new GenericSetTypeDefinition<TItem>(
            converter,
            typeDefinitionId,
            Resources.Strings.SetOf(typeDefinition.LocalizedName),
            false);
    }

    private readonly TypeDefinitionId _baseTypeDefinitionId = new(new Guid("60ACBE24-2BE6-480D-82AE-220189895A13"));
}

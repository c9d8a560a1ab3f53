/*
 * Wraps an item type definition into one for constant values of that item: the item's DTO
 * converter is reused inside the wrapper converter, and both the id and the display name derive
 * from the item definition.
 */
using Galmeria.ModelsRepository.DataProvider.EvaluableFields;
using Galmeria.ModelsRepository.DataProvider.Fields;
using Galmeria.ModelsRepository.DataProvider.TypesConverters;

namespace Galmeria.ModelsRepository.DataProvider.TypeDefinitionGenerators;

[TypeDefinitionGenerator]
internal sealed class ConstantValueTypeDefinitionGenerator : ITypeDefinitionGenerator
{
    public ITypeDefinition CreateTypeDefinition<TItem, TItemDto>(ITypeDefinition typeDefinition)
    {
        Guard.ThrowIf.Argument.IsNull(typeDefinition);

        // Throws InvalidCastException unless TItem and TItemDto match the converter the item
        // definition actually holds.
        var itemConverter = (IDtoConverter<TItem, TItemDto>)typeDefinition.DtoConverter;
        var typeDefinitionId = _baseTypeDefinitionId.Combine(typeDefinition.TypeDefinitionId);

        // The default constant is the typed value of a freshly created item field, so it follows
        // whatever default the item definition gives new fields.
        return new GenericTypeDefinition<ConstantValue<TItem>>(
            new ConstantValue<TItem>(((IDataField<TItem>)typeDefinition.CreateField()).GetTypedValue()),
            new ConstantValueDtoConverter<TItem, TItemDto>(itemConverter),
            typeDefinitionId,
            Resources.Strings.ConstantValueOf(typeDefinition.LocalizedName));
    }

    private readonly TypeDefinitionId _baseTypeDefinitionId = new(new Guid("D472A7D0-F31E-4DC3-A430-682CB6C54712"));
}

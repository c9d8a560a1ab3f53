/*
 * Converts a constant value by passing the value it holds through the item converter. The stored
 * DTO is the item's own DTO with no wrapper, and reading rebuilds the constant around the
 * converted item.
 */
using Galmeria.ModelsRepository.DataProvider.EvaluableFields;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    /// <summary> A constant value is stored as the DTO of the value it holds. </summary>
    internal sealed class ConstantValueDtoConverter<TItem, TItemDto> : DtoConverter<ConstantValue<TItem>, TItemDto>
    {
        private readonly IDtoConverter<TItem, TItemDto> _itemConverter;

        public ConstantValueDtoConverter(IDtoConverter<TItem, TItemDto> itemConverter)
        {
            // Every conversion in both directions goes through this converter.
            Guard.ThrowIf.Argument.IsNull(itemConverter, nameof(itemConverter));

            _itemConverter = itemConverter;
        }

        public override TItemDto ToDto(ConstantValue<TItem> objInstance)
        {
            Guard.ThrowIf.Argument.IsNull(objInstance, nameof(objInstance));

            return _itemConverter.ToDto(objInstance.TypedValue);
        }

        public override ConstantValue<TItem> FromDto(TItemDto dtoObject)
        {
            return new ConstantValue<TItem>(_itemConverter.FromDto(dtoObject));
        }
    }
}

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    /// <summary>
    /// Base of the converters between a value and its data transfer object; the untyped members cast
    /// and forward to the typed ones.
    /// </summary>
    public abstract class DtoConverter<TValue, TDtoValue> : IDtoConverter<TValue, TDtoValue>
    {
        public abstract TDtoValue ToDto(TValue objInstance);

        public abstract TValue FromDto(TDtoValue dtoObject);

        public object ToDtoDirect(object value)
        {
            return ToDto((TValue)value)!;
        }

        public object FromDtoDirect(object value)
        {
            return FromDto((TDtoValue)value)!;
        }

        public Type DtoType => typeof(TDtoValue);
    }
}

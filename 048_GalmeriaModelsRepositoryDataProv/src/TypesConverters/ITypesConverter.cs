namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    /// <summary>
    /// Converter between a value and its data transfer object (the contract the converters are written for).
    /// </summary>
    public interface ITypesConverter<TValue, TDtoValue> : IDtoConverter<TValue, TDtoValue>
    {
    }
}

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    /// <summary>
    /// For types the serializer handles as they are: the value is its own DTO.
    /// </summary>
    public sealed class DtoDefaultConverter<T> : DtoConverter<T, T>
    {
        public override T ToDto(T objInstance)
        {
            return objInstance;
        }

        public override T FromDto(T dtoObject)
        {
            return dtoObject;
        }
    }
}

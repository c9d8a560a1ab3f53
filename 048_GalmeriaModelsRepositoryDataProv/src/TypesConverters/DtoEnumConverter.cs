namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    /// <summary>
    /// Stores an enum constant as the id of its DataEnumConstantName attribute, so renaming or
    /// reordering constants keeps stored data readable.
    /// </summary>
    public sealed class DtoEnumConverter<TEnumType> : DtoConverter<TEnumType, int>
        where TEnumType : Enum
    {
        private static readonly EnumToIntMapping<TEnumType> Mapping = new();

        public override int ToDto(TEnumType objInstance)
        {
            return Mapping.IntValues[objInstance];
        }

        public override TEnumType FromDto(int dtoObject)
        {
            return Mapping.EnumValues[dtoObject];
        }
    }
}

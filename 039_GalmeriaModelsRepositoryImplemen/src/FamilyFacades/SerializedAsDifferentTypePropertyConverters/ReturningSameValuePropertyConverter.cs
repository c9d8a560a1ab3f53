namespace Galmeria.ModelsRepository.Implementation.FamilyFacades.SerializedAsDifferentTypePropertyConverters
{
    /// <summary>
    /// The converter of elements stored as their own type: values are handed through as they are.
    /// </summary>
    sealed class ReturningSameValuePropertyConverter<T> : SerializedAsDifferentTypeFamilyFacadePropertyConverter<T, T>
    {
        public override T FromSerializedValue(T value) => value;

        public override T ToSerializedValue(T value) => value;
    }
}

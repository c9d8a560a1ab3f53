namespace Galmeria.ModelsRepository.BasicData.ObjectWithEveryFamily
{
    /// <summary>
    /// A property value that refers to another object, together with that object when it could be
    /// reached.
    /// </summary>
    public sealed class ValueWithReferenceObject
    {
        public ValueWithReferenceObject(object value, IReferenceObjectWithEveryFamily? reference)
        {
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));

            Value = value;
            Reference = reference;
        }

        public object Value { get; }

        public IReferenceObjectWithEveryFamily? Reference { get; }
    }
}

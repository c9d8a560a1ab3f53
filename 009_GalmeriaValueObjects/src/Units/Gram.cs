namespace Galmeria.ValueObjects.Units
{
    /// <summary>
    /// Единица массы в СГС
    /// г, g
    /// </summary>
    public sealed class Gram
    {
        public double Value { get; }

        /// <summary>
        /// A class, unlike most units here, so a Gram reference can be null.
        /// </summary>
        internal Gram(double value)
        {
            Value = value;
        }
    }
}

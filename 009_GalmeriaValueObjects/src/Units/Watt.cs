namespace Galmeria.ValueObjects.Units
{
    /// <summary>
    /// Единица мощности в Ваттах
    /// Вт, W
    /// </summary>
    public struct Watt
    {
        public double Value { get; }

        /// <summary>
        /// Internal constructor; the value is stored as given, with no validation.
        /// </summary>
        internal Watt(double value)
        {
            Value = value;
        }
    }
}

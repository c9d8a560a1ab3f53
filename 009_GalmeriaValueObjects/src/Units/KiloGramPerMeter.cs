namespace Galmeria.ValueObjects.Units
{
    /// <summary>
    /// Единица массы вещества на метр
    /// кг/м (massCalculationMethod == MassCalculationMethod.CollectionOfMasses)
    /// </summary>
    public sealed class KiloGramPerMeter
    {
        public double Value { get; }

        /// <summary>
        /// A class, so a reference can be null; the value is stored as given.
        /// </summary>
        internal KiloGramPerMeter(double value)
        {
            Value = value;
        }
    }
}

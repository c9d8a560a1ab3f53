using JetBrains.Annotations;

namespace Galmeria.ValueObjects.Units
{
    /// <summary>
    /// Единица массы вещества на метр
    /// г/м (massCalculationMethod == MassCalculationMethod.CollectionOfMasses)
    /// </summary>
    [PublicAPI]
    public sealed class GramPerMeter
    {
        [PublicAPI]
        public double Value { get; }

        /// <summary>
        /// A class, so references can be null; the value is stored unchecked.
        /// </summary>
        internal GramPerMeter(double value)
        {
            Value = value;
        }
    }
}

using JetBrains.Annotations;

namespace Galmeria.ValueObjects.Units
{
    /// <summary>
    /// Единица измерения давления на метр трубы
    /// </summary>
    [PublicAPI]
    public struct PascalPerMeter
    {
        [PublicAPI]
        public double Value { get; }

        /// <summary>
        /// Internal constructor; the value is stored as given, with no validation.
        /// </summary>
        internal PascalPerMeter(double value)
        {
            Value = value;
        }
    }
}

using JetBrains.Annotations;

namespace Galmeria.ValueObjects.Units
{
    /// <summary>
    /// Единица мощности в килоВаттах
    /// кВт, kW
    /// </summary>
    [PublicAPI]
    public struct KiloWatt
    {
        public double Value { get; }
        /// <summary>
        /// Internal constructor; the value is stored as given, with no validation.
        /// </summary>
        internal KiloWatt(double value)
        {
            Value = value;
        }
    }
}

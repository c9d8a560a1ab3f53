using JetBrains.Annotations;

namespace Galmeria.ValueObjects.Units
{
    /// <summary>
    /// Единица длины в СИ
    /// км, km
    /// </summary>
    [PublicAPI]
    public struct KiloMeter
    {
        public double Value { get; }

        /// <summary>
        /// Internal constructor; the value is stored as given, with no validation.
        /// </summary>
        internal KiloMeter(double value)
        {
            Value = value;
        }
    }
}

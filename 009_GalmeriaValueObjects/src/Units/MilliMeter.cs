using JetBrains.Annotations;

namespace Galmeria.ValueObjects.Units
{
    /// <summary>
    /// Единица длинны в СИ
    /// мм, mm
    /// </summary>
    [PublicAPI]
    public struct MilliMeter
    {
        [PublicAPI]
        public double Value { get; }

        /// <summary>
        /// Internal constructor; any double is kept, so zero and negatives pass through.
        /// </summary>
        internal MilliMeter(double value)
        {
            Value = value;
        }
    }
}

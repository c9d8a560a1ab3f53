using JetBrains.Annotations;

namespace Galmeria.ValueObjects.Units
{
    /// <summary>
    /// Единица измерения сечения кабеля
    /// мм², mm²
    /// </summary>
    [PublicAPI]
    public struct SquareMilliMeter
    {
        [PublicAPI]
        public double Value { get; }

        /// <summary>
        /// Internal constructor; any double is kept, so zero and negatives pass.
        /// </summary>
        internal SquareMilliMeter(double value)
        {
            Value = value;
        }
    }
}

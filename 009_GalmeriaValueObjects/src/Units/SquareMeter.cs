using JetBrains.Annotations;

namespace Galmeria.ValueObjects.Units
{
    /// <summary>
    /// Единица измерения площади в системе СИ
    /// м², m²
    /// </summary>
    [PublicAPI]
    public struct SquareMeter
    {
        public double Value { get; }

        /// <summary>
        /// Internal constructor; any double is kept, so zero and negatives pass.
        /// </summary>
        internal SquareMeter(double value)
        {
            Value = value;
        }
    }
}

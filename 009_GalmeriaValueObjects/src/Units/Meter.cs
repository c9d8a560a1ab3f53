using System.Diagnostics.CodeAnalysis;

namespace Galmeria.ValueObjects.Units
{
    /// <summary>
    /// Единица длины в СИ
    /// м, m
    /// </summary>
    public struct Meter
    {
        public double Value { get; }

        /// <summary>
        /// Internal constructor; any double is kept, so zero and negatives pass.
        /// </summary>
        internal Meter(double value)
        {
            Value = value;
        }
    }
}

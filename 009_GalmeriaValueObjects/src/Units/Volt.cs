using JetBrains.Annotations;

namespace Galmeria.ValueObjects.Units
{
    /// <summary>
    /// Напряжение в вольтах
    /// В, V
    /// </summary>
    [PublicAPI]
    public struct Volt
    {
        [PublicAPI]
        public double Value { get; }

        /// <summary>
        /// Internal constructor; negative voltages pass without a check.
        /// </summary>
        internal Volt(double value)
        {
            Value = value;
        }
    }
}

using JetBrains.Annotations;

namespace Galmeria.ValueObjects.Units
{
    /// <summary>
    ///   Температура в в градусах цельсия
    /// </summary>
    [PublicAPI]
    public struct Celsius
    {
        [PublicAPI]
        public double Value { get; }

        /// <summary>
        /// Internal constructor; any double is accepted, including negative temperatures.
        /// </summary>
        internal Celsius(double value)
        {
            Value = value;
        }
    }
}

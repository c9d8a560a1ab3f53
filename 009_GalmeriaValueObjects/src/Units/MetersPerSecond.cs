/*
 * Immutable speed in metres per second; Value is read-only and set by the internal constructor.
 */
using JetBrains.Annotations;

namespace Galmeria.ValueObjects.Units
{
    /// <summary>
    /// метры в секунду
    /// м/с
    /// </summary>
    [PublicAPI]
    public struct MetersPerSecond
    {
        [PublicAPI]
        public double Value { get; }

        internal MetersPerSecond(double value)
        {
            Value = value;
        }
    }
}

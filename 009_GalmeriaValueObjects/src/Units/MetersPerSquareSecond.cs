/*
 * Immutable acceleration in metres per second squared. Value is fixed by the internal constructor,
 * and a default instance holds 0.
 */
using JetBrains.Annotations;

namespace Galmeria.ValueObjects.Units
{
    /// <summary>
    ///     Ускорение свободного падения
    ///     м/с²
    /// </summary>
    [PublicAPI]
    public struct MetersPerSquareSecond
    {
        [PublicAPI]
        public double Value { get; }

        internal MetersPerSquareSecond(double value)
        {
            Value = value;
        }
    }
}

/*
 * Immutable plane angle in degrees. Outside code cannot call the internal constructor, and
 * default(Degree) holds 0.
 */
using JetBrains.Annotations;

namespace Galmeria.ValueObjects.Units
{
    /// <summary>
    ///     Плоский угол в градусах
    ///     .
    /// </summary>
    [PublicAPI]
    public struct Degree
    {
        [PublicAPI]
        public double Value { get; }

        internal Degree(double value)
        {
            Value = value;
        }
    }
}

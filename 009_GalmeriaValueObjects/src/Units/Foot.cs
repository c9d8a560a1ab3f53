/*
 * Immutable length in feet, exposed through Value and constructed by library code through the
 * internal constructor.
 */
using JetBrains.Annotations;

namespace Galmeria.ValueObjects.Units
{
    /// <summary>
    /// Единица длины
    /// фут
    /// </summary>
    [PublicAPI]
    public struct Foot
    {
        [PublicAPI]
        public double Value { get; }

        internal Foot(double value)
        {
            Value = value;
        }
    }
}

/*
 * Immutable length in inches; Value is set once by the internal constructor and never changes.
 */
using JetBrains.Annotations;

namespace Galmeria.ValueObjects.Units
{
    /// <summary>
    /// Дюйм
    /// дюйм
    /// </summary>
    [PublicAPI]
    public struct Inch
    {
        [PublicAPI]
        public double Value { get; }

        internal Inch(double value)
        {
            Value = value;
        }
    }
}

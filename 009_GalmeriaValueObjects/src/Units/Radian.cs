/*
 * Immutable angle in radians, set through the internal constructor.
 */
using JetBrains.Annotations;

namespace Galmeria.ValueObjects.Units
{
    [PublicAPI]
    public struct Radian
    {
        public double Value { get; }

        internal Radian(double value)
        {
            Value = value;
        }
    }
}

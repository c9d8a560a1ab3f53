/*
 * Immutable volume flow in cubic metres per second, built by library code through the internal
 * constructor.
 */
using JetBrains.Annotations;

namespace Galmeria.ValueObjects.Units
{
    [PublicAPI]
    public struct CubicMeterPerSecond
    {
        [PublicAPI]
        public double Value { get; }

        internal CubicMeterPerSecond(double value)
        {
            Value = value;
        }
    }
}

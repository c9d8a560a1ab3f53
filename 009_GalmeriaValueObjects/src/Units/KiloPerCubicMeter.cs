/*
 * Immutable KiloPerCubicMeter reading whose Value is set once by the internal constructor.
 */
using JetBrains.Annotations;

namespace Galmeria.ValueObjects.Units
{
    [PublicAPI]
    public struct KiloPerCubicMeter
    {
        [PublicAPI]
        public double Value { get; }

        internal KiloPerCubicMeter(double value)
        {
            Value = value;
        }
    }
}

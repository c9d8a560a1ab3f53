/*
 * Read-only kilopascal figure, produced by Pressure.GetValueInkPa as the pascal value divided by
 * 1000.
 */
using JetBrains.Annotations;

namespace Galmeria.ValueObjects.Units
{
    [PublicAPI]
    public struct KiloPascal
    {
        [PublicAPI]
        public double Value { get; }

        internal KiloPascal(double value)
        {
            Value = value;
        }
    }
}

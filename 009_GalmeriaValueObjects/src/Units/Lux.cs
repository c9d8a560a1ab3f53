/*
 * Immutable illuminance in lux whose Value comes from the internal constructor; default(Lux) holds
 * 0.
 */
using JetBrains.Annotations;

namespace Galmeria.ValueObjects.Units
{
    /// <summary>
    ///   освещенность
    /// </summary>
    [PublicAPI]
    public struct Lux
    {
        [PublicAPI]
        public double Value { get; }

        internal Lux(double value)
        {
            Value = value;
        }
    }
}

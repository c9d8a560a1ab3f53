/*
 * Immutable flow rate in litres per second; the getter-only Value is fixed by the internal
 * constructor.
 */
using JetBrains.Annotations;

namespace Galmeria.ValueObjects.Units
{
    /// <summary>
    /// литры в секунду
    /// л/c
    /// </summary>
    [PublicAPI]
    public struct LitersPerSecond
    {
        [PublicAPI]
        public double Value { get; }

        internal LitersPerSecond(double value)
        {
            Value = value;
        }
    }
}

/*
 * Immutable temperature in kelvins; the getter-only Value is assigned once in the internal
 * constructor.
 */
using JetBrains.Annotations;

namespace Galmeria.ValueObjects.Units
{
    /// <summary>
    /// Температурына Кельвинах
    /// </summary>
    [PublicAPI]
    public struct Kelvin
    {
        [PublicAPI]
        public double Value { get; }

        internal Kelvin(double value)
        {
            Value = value;
        }
    }
}

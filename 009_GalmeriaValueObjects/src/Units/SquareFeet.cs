/*
 * Immutable area in square feet; Value is read-only and assigned by the internal constructor.
 */
using JetBrains.Annotations;

namespace Galmeria.ValueObjects.Units
{
    /// <summary>
    ///   квадратные футы
    /// </summary>
    [PublicAPI]
    public struct SquareFeet
    {
        [PublicAPI]
        public double Value { get; }

        internal SquareFeet(double value)
        {
            Value = value;
        }
    }
}

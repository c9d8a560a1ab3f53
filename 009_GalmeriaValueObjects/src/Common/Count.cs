/*
 * Wraps a non-negative whole count as a uint, parsed from text or built directly, with addition
 * and an order-independent difference.
 */
using Guard;
using JetBrains.Annotations;

namespace Galmeria.ValueObjects.Common
{
    [PublicAPI]
    public sealed class Count : ValueInInternationalSystemOfUnits
    {
        public Count(uint value)
        {
            Value = value;
        }

        public uint Value { get; }

        protected internal override double ValueInSI => Value;

        public static Count Parse(string stringValue)
        {
            Guard.ThrowIf.Argument.IsNull(stringValue);

            // uint.Parse throws on text that is not a whole number in the uint range, such as
            // "-1".
            return new Count(uint.Parse(stringValue));
        }

        public static Count operator +(Count first, Count second)
        {
            Guard.ThrowIf.Argument.IsNull(second);
            Guard.ThrowIf.Argument.IsNull(first);

            return new Count(first.Value + second.Value);
        }

        [Pure]
        public Count Difference(Count other)
        {
            Guard.ThrowIf.Argument.IsNull(other);

            // Subtracts the smaller value from the larger so the uint never goes below zero: 3 and
            // 7 give 4 either way.
            return this > other ? new Count(Value - other.Value) : new Count(other.Value - Value);
        }
    }
}

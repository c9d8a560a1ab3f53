/*
 * A non-negative amount of ConventionalUnits held in a readonly struct; the internal constructor
 * rejects negatives, and TryCreate and CreateOrThrow wrap that check. Adding two amounts or
 * scaling by a NonNegativeScalar keeps the amount non-negative, so those operators return Money
 * and pass the check again. Subtraction, negation and scaling by an arbitrary double or decimal
 * return raw ConventionalUnits, since their result may be negative. Comparison operators, Max and
 * Min all work on the underlying units.
 */
using Galmeria.Extensions;
using JetBrains.Annotations;
using System;
using System.Runtime.CompilerServices;
using Galmeria.Common.InternationalSystemOfUnits;

namespace Galmeria.Common.ValueObjects.Common
{
    [PublicAPI]
    public readonly partial struct Money : IEquatable<Money>
    {
        public static readonly Money Zero = new(ConventionalUnits.Zero);
        public static readonly Money MaxValue = new(ConventionalUnits.MaxValue);
        /// <summary>
        /// Zero is the lowest allowed amount, so it also serves as MinValue and Default.
        /// </summary>
        public static readonly Money MinValue = Zero;
        
        public static readonly Money Default = Zero;

        public readonly ConventionalUnits ConventionalUnits;

        internal Money(ConventionalUnits conventionalUnits)
        {
            // Zero itself is allowed; only amounts strictly below it throw.
            if (conventionalUnits < ConventionalUnits.Zero)
            {
                throw new ArgumentOutOfRangeException(nameof(conventionalUnits), conventionalUnits, null);
            }

            ConventionalUnits = conventionalUnits;
        }

        [MustUseReturnValue]
        public static bool TryCreate(ConventionalUnits conventionalUnits, out Money money)
        {
            if (conventionalUnits < ConventionalUnits.Zero)
            {
                // A struct out value cannot be null, so failure returns Zero alongside false.
                money = Zero;
                return false;
            }

            money = new Money(conventionalUnits);
            return true;
        }

        [MustUseReturnValue]
        public static Money CreateOrThrow(ConventionalUnits conventionalUnits)
        {
            return new Money(conventionalUnits);
        }

        public static Money operator +(Money left, Money right)
        {
            // The sum of two non-negative amounts is rebuilt through the constructor and so is
            // checked again.
            return new Money(left.ConventionalUnits + right.ConventionalUnits);
        }

        public static ConventionalUnits operator -(Money left, Money right)
        {
            // Returned unwrapped because the difference may be negative; example: 3 minus 5 gives
            // -2 units.
            return left.ConventionalUnits - right.ConventionalUnits;
        }

        public static ConventionalUnits operator -(Money money)
        {
            return -money.ConventionalUnits;
        }

        public static ConventionalUnits operator +(Money money, ConventionalUnits conventionalUnits)
        {
            return money.ConventionalUnits + conventionalUnits;
        }

        public static ConventionalUnits operator +(ConventionalUnits conventionalUnits, Money money)
        {
            return conventionalUnits + money.ConventionalUnits;
        }

        public static ConventionalUnits operator -(Money money, ConventionalUnits conventionalUnits)
        {
            return money.ConventionalUnits - conventionalUnits;
        }

        public static ConventionalUnits operator -(ConventionalUnits conventionalUnits, Money money)
        {
            return conventionalUnits - money.ConventionalUnits;
        }

        public static ConventionalUnits operator *(Money money, double scale)
        {
            return money.ConventionalUnits * scale;
        }

        public static ConventionalUnits operator *(double scale, Money money)
        {
            return scale * money.ConventionalUnits;
        }

        public static ConventionalUnits operator *(Money money, decimal scale)
        {
            return money.ConventionalUnits * scale;
        }

        public static ConventionalUnits operator *(decimal scale, Money money)
        {
            return scale * money.ConventionalUnits;
        }

        public static Money operator *(Money money, NonNegativeScalar ratio)
        {
            // The ratio is converted to double before scaling, and the constructor still validates
            // the product.
            return new Money(money.ConventionalUnits * (double)ratio);
        }

        public static Money operator *(NonNegativeScalar ratio, Money money)
        {
            return new Money((double)ratio * money.ConventionalUnits);
        }

        public static ConventionalUnits operator /(Money money, decimal scale)
        {
            // A zero scale throws DivideByZeroException before the units division runs.
            if (scale.IsZero())
            {
                throw new DivideByZeroException(nameof(scale));
            }

            return money.ConventionalUnits / scale;
        }

        public static ConventionalUnits operator /(Money money, double scale)
        {
            if (scale.IsZero())
            {
                throw new DivideByZeroException(nameof(scale));
            }

            return money.ConventionalUnits / scale;
        }

        public static decimal operator /(Money left, Money right)
        {
            // A zero divisor is detected with Equals against Zero. Otherwise the result is a plain
            // decimal ratio; example: 10 divided by 4 gives 2.5.
            if (right.Equals(Zero))
            {
                throw new DivideByZeroException(nameof(right));
            }

            return left.ConventionalUnits / right.ConventionalUnits;
        }

        public static bool operator >(Money left, Money right)
        {
            return left.ConventionalUnits > right.ConventionalUnits;
        }

        public static bool operator <(Money left, Money right)
        {
            return left.ConventionalUnits < right.ConventionalUnits;
        }

        public static bool operator >=(Money left, Money right)
        {
            return left.ConventionalUnits >= right.ConventionalUnits;
        }

        public static bool operator <=(Money left, Money right)
        {
            return left.ConventionalUnits <= right.ConventionalUnits;
        }

        public override bool Equals(object? obj)
        {
            return obj is Money other && Equals(other);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [Pure]
        public static Money Max(Money left, Money right)
        {
            // On a tie the right operand is returned; it holds the same amount.
            return left > right ? left : right;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [Pure]
        public static Money Min(Money left, Money right)
        {
            // On a tie the right operand is returned here as well.
            return left < right ? left : right;
        }
    }
}

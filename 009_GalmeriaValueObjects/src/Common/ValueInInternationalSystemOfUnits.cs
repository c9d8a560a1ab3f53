/*
 * Models a physical quantity as one double in SI units, which each derived type supplies through
 * ValueInSI. Equality, hashing, ordering, the comparison operators and text output all read only
 * that number, so two values compare equal exactly when their SI doubles do. The zero and sign
 * checks pass the same number to extension helpers.
 */
#region Usings

using System;
using System.Globalization;

using Galmeria.Extensions;

using Guard;

using JetBrains.Annotations;

#endregion

namespace Galmeria.ValueObjects.Common
{
    // ReSharper disable VirtualMemberNeverOverriden.Global
    [Serializable]
    [PublicAPI]
    public abstract class ValueInInternationalSystemOfUnits :
        IValueInInternationalSystemOfUnits,
        IEquatable<ValueInInternationalSystemOfUnits>,
        IComparable<ValueInInternationalSystemOfUnits>
    {
        /// <summary>
        /// Derived types must return the magnitude already converted to SI; every other member
        /// depends on it.
        /// </summary>
        protected internal abstract double ValueInSI { get; }

        /// <summary>
        /// Explicit implementation lets interface callers read the value while the class member
        /// stays protected internal.
        /// </summary>
        double IValueInInternationalSystemOfUnits.ValueInSI
            => ValueInSI;

        public string ToStringForSerialize() => ValueInSI.ToInvariantString();

        public bool IsZero() => ValueInSI.IsZero();

        public bool NegativeOrZero() => ValueInSI.NegativeOrZero();

        public bool PositiveOrZero() => ValueInSI.PositiveOrZero();

        #region Operators

        /// <summary>
        /// Null-safe: two nulls are equal, and one null is unequal to any instance.
        /// </summary>
        public static bool operator ==(ValueInInternationalSystemOfUnits first, ValueInInternationalSystemOfUnits second)
            => first?.Equals(second) ?? second is null;

        public static bool operator !=(ValueInInternationalSystemOfUnits first, ValueInInternationalSystemOfUnits second)
            => !(first == second);

        /// <summary>
        /// Throws on a null operand instead of treating null as smallest; the second operand is
        /// checked first.
        /// </summary>
        public static bool operator >(ValueInInternationalSystemOfUnits first, ValueInInternationalSystemOfUnits second)
        {
            Guard.ThrowIf.Argument.IsNull(second, nameof(second));
            Guard.ThrowIf.Argument.IsNull(first, nameof(first));

            return first.ValueInSI > second.ValueInSI;
        }

        public static bool operator <(ValueInInternationalSystemOfUnits first, ValueInInternationalSystemOfUnits second)
        {
            Guard.ThrowIf.Argument.IsNull(second, nameof(second));
            Guard.ThrowIf.Argument.IsNull(first, nameof(first));

            return first.ValueInSI < second.ValueInSI;
        }

        /// <summary>
        /// Built on the strict operator, so the null guards run again inside it.
        /// </summary>
        public static bool operator >=(ValueInInternationalSystemOfUnits first, ValueInInternationalSystemOfUnits second)
        {
            Guard.ThrowIf.Argument.IsNull(second, nameof(second));
            Guard.ThrowIf.Argument.IsNull(first, nameof(first));

            return !(first < second);
        }

        public static bool operator <=(ValueInInternationalSystemOfUnits first, ValueInInternationalSystemOfUnits second)
        {
            Guard.ThrowIf.Argument.IsNull(second, nameof(second));
            Guard.ThrowIf.Argument.IsNull(first, nameof(first));

            return !(first > second);
        }

        #endregion

        public override bool Equals(object obj)
            => Equals(obj as ValueInInternationalSystemOfUnits);

        /// <summary>
        /// Reference identity short-circuits; otherwise double.Equals decides, so NaN equals NaN
        /// here.
        /// </summary>
        public bool Equals(ValueInInternationalSystemOfUnits other)
        {
            if (other is null)
                return false;

            if (!ReferenceEquals(this, other))
                return ValueInSI.Equals(other.ValueInSI);

            return true;
        }

        /// <summary>
        /// Hashes the same double that Equals compares, so equal values share a hash.
        /// </summary>
        public override int GetHashCode()
            => ValueInSI.GetHashCode();

        /// <summary>
        /// Throws on null rather than ordering null first.
        /// </summary>
        public int CompareTo(ValueInInternationalSystemOfUnits other)
        {
            Guard.ThrowIf.Argument.IsNull(other, nameof(other));

            return ValueInSI.CompareTo(other.ValueInSI);
        }

        /// <summary>
        /// Invariant culture keeps the decimal point fixed, e.g. 1.5 prints "1.5", never "1,5".
        /// </summary>
        public override string ToString()
            => ValueInSI.ToString(CultureInfo.InvariantCulture);
    }
    // ReSharper enable VirtualMemberNeverOverriden.Global
}

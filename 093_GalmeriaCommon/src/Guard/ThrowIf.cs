/*
 * Provides guard checks grouped by what is checked: method arguments, local variables, fields,
 * preconditions and invariants. Each check tests one condition, throws when it is broken, and
 * otherwise does nothing. The argument checks throw the Argument*Exception family and return a
 * default ThrowIfChain so further checks can follow; the other groups return nothing and throw
 * InvalidOperationException. The caller-argument-expression parameter fills the reported name or
 * message with the checked source text. The nullability attributes let the compiler treat a
 * checked value as non-null, or a checked flag as true, after the call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Guard
{
    /// <summary>
    /// Checks of arguments, variables, fields, preconditions and invariants. Each check throws when
    /// its condition is broken; the optional name defaults to the checked expression.
    /// </summary>
    public static class ThrowIf
    {
        /// <summary>
        /// Checks of method arguments: they throw the Argument*Exception family. Each returns a
        /// <see cref="ThrowIfChain"/> so that checks can be chained (<c>.ThrowIf.Argument.IsNull(b)</c>).
        /// </summary>
        public static class Argument
        {
            /// <summary>
            /// For a call IsNull(options) the exception's parameter name is "options"; passing name
            /// explicitly replaces it. A nullable value type with no value also counts as null.
            /// </summary>
            public static ThrowIfChain IsNull<T>([NotNull] T? value, [CallerArgumentExpression(nameof(value))] string? name = null)
            {
                if (value is null)
                    throw new ArgumentNullException(name);
                // The returned chain carries no state; it only makes the next check reachable by
                // member access.
                return default;
            }

            /// <summary>
            /// <paramref name="isValid"/> is the struct's own validity flag (IsValid, IsInitialized, ...):
            /// false means a default, never initialized struct.
            /// </summary>
            public static ThrowIfChain IsStructNotInitialized([DoesNotReturnIf(false)] bool isValid, [CallerArgumentExpression(nameof(isValid))] string? name = null)
            {
                // Throws ArgumentException, not ArgumentNullException, since a struct cannot be
                // null.
                if (!isValid)
                    throw new ArgumentException("The struct is not initialized.", name);
                return default;
            }

            public static ThrowIfChain IsNullOrEmpty([NotNull] string? value, [CallerArgumentExpression(nameof(value))] string? name = null)
            {
                // The exception type tells null and empty apart: null gives ArgumentNullException
                // and an empty string gives ArgumentException. A string of spaces passes.
                if (value is null)
                    throw new ArgumentNullException(name);
                if (value.Length == 0)
                    throw new ArgumentException("The string is empty.", name);
                return default;
            }

            public static ThrowIfChain IsNullOrEmpty<T>([NotNull] IEnumerable<T>? value, [CallerArgumentExpression(nameof(value))] string? name = null)
            {
                if (value is null)
                    throw new ArgumentNullException(name);
                // Counting or enumerating is left to IsEmpty, so a lazy sequence may be started
                // once here before the caller enumerates it again.
                if (IsEmpty(value))
                    throw new ArgumentException("The collection is empty.", name);
                return default;
            }

            public static ThrowIfChain IsInfinityOrNaN(double value, [CallerArgumentExpression(nameof(value))] string? name = null)
            {
                // Finite values of any sign pass, including zero.
                if (double.IsInfinity(value) || double.IsNaN(value))
                    throw new ArgumentOutOfRangeException(name, value, "The value is infinity or NaN.");
                return default;
            }

            public static ThrowIfChain Negative(int value, [CallerArgumentExpression(nameof(value))] string? name = null)
            {
                if (value < 0)
                    throw new ArgumentOutOfRangeException(name, value, "The value is negative.");
                return default;
            }

            public static ThrowIfChain Negative(long value, [CallerArgumentExpression(nameof(value))] string? name = null)
            {
                if (value < 0)
                    throw new ArgumentOutOfRangeException(name, value, "The value is negative.");
                return default;
            }

            /// <summary>
            /// NaN compares false with zero and so passes, as does negative zero.
            /// </summary>
            public static ThrowIfChain Negative(double value, [CallerArgumentExpression(nameof(value))] string? name = null)
            {
                if (value < 0)
                    throw new ArgumentOutOfRangeException(name, value, "The value is negative.");
                return default;
            }

            public static ThrowIfChain NegativeOrZero(int value, [CallerArgumentExpression(nameof(value))] string? name = null)
            {
                if (value <= 0)
                    throw new ArgumentOutOfRangeException(name, value, "The value is negative or zero.");
                return default;
            }

            /// <summary>
            /// Negative zero equals zero and is rejected; NaN compares false and passes.
            /// </summary>
            public static ThrowIfChain NegativeOrZero(double value, [CallerArgumentExpression(nameof(value))] string? name = null)
            {
                if (value <= 0)
                    throw new ArgumentOutOfRangeException(name, value, "The value is negative or zero.");
                return default;
            }

            public static ThrowIfChain IsZero(int value, [CallerArgumentExpression(nameof(value))] string? name = null)
            {
                if (value == 0)
                    throw new ArgumentOutOfRangeException(name, value, "The value is zero.");
                return default;
            }

            /// <summary>
            /// Both positive and negative zero throw.
            /// </summary>
            public static ThrowIfChain IsZero(double value, [CallerArgumentExpression(nameof(value))] string? name = null)
            {
                if (value == 0)
                    throw new ArgumentOutOfRangeException(name, value, "The value is zero.");
                return default;
            }

            /// <summary>
            /// Throws unless <paramref name="min"/> &lt;= <paramref name="value"/> &lt;= <paramref name="max"/> (both bounds included).
            /// </summary>
            public static ThrowIfChain OutOfRange(int value, int min, int max, [CallerArgumentExpression(nameof(value))] string? name = null)
            {
                // Both bounds are included: with min 1 and max 5, the values 1 and 5 pass and 6
                // throws. When min exceeds max, every value throws.
                if (value < min || value > max)
                    throw new ArgumentOutOfRangeException(name, value, $"The value must be in [{min}, {max}].");
                return default;
            }

            public static ThrowIfChain OutOfRange(double value, double min, double max, [CallerArgumentExpression(nameof(value))] string? name = null)
            {
                // Written as a negated conjunction so that NaN, which fails both comparisons,
                // throws; a NaN bound makes every value throw.
                if (!(value >= min && value <= max))
                    throw new ArgumentOutOfRangeException(name, value, $"The value must be in [{min}, {max}].");
                return default;
            }
        }

        /// <summary>
        /// Checks of local variables: a broken check is a fault of the code itself (InvalidOperationException).
        /// </summary>
        public static class Variable
        {
            /// <summary>
            /// Unlike the argument checks these return void, so they cannot be chained, and the
            /// name goes into the message text rather than into a parameter-name property.
            /// </summary>
            public static void IsNull<T>([NotNull] T? value, [CallerArgumentExpression(nameof(value))] string? name = null)
            {
                if (value is null)
                    throw new InvalidOperationException($"Variable '{name}' is null.");
            }

            public static void Negative(int value, [CallerArgumentExpression(nameof(value))] string? name = null)
            {
                if (value < 0)
                    throw new InvalidOperationException($"Variable '{name}' is negative: {value}.");
            }

            public static void Negative(double value, [CallerArgumentExpression(nameof(value))] string? name = null)
            {
                if (value < 0)
                    throw new InvalidOperationException($"Variable '{name}' is negative: {value}.");
            }

            public static void IsZero(double value, [CallerArgumentExpression(nameof(value))] string? name = null)
            {
                if (value == 0)
                    throw new InvalidOperationException($"Variable '{name}' is zero.");
            }

            /// <summary>
            /// Bounds are inclusive here too, and the message shows the value and both bounds.
            /// </summary>
            public static void OutOfRange(int value, int min, int max, [CallerArgumentExpression(nameof(value))] string? name = null)
            {
                if (value < min || value > max)
                    throw new InvalidOperationException($"Variable '{name}' = {value} is out of range [{min}, {max}].");
            }
        }

        /// <summary>
        /// Checks of fields before they are used (InvalidOperationException).
        /// </summary>
        public static class Field
        {
            /// <summary>
            /// Same rules as the variable checks, with "Field" in the message.
            /// </summary>
            public static void IsNull<T>([NotNull] T? value, [CallerArgumentExpression(nameof(value))] string? name = null)
            {
                if (value is null)
                    throw new InvalidOperationException($"Field '{name}' is null.");
            }

            /// <summary>
            /// Null is reported before emptiness, and both are reported through
            /// InvalidOperationException, unlike the argument form.
            /// </summary>
            public static void IsNullOrEmpty<T>([NotNull] IEnumerable<T>? value, [CallerArgumentExpression(nameof(value))] string? name = null)
            {
                if (value is null)
                    throw new InvalidOperationException($"Field '{name}' is null.");
                if (IsEmpty(value))
                    throw new InvalidOperationException($"Field '{name}' is empty.");
            }
        }

        /// <summary>
        /// <c>Failed(condition, ...)</c> throws when the precondition does not hold (condition is false).
        /// </summary>
        public static class Precondition
        {
            /// <summary>
            /// The message defaults to the condition's source text: Failed(count &gt; 0) reports
            /// "Precondition failed: count &gt; 0".
            /// </summary>
            public static void Failed([DoesNotReturnIf(false)] bool condition, [CallerArgumentExpression(nameof(condition))] string? message = null)
            {
                if (!condition)
                    throw new InvalidOperationException($"Precondition failed: {message}");
            }

            /// <summary>
            /// string.Format runs only when the condition is false, so a passing check does no
            /// formatting. A format that does not match args throws FormatException from that call
            /// instead.
            /// </summary>
            public static void Failed([DoesNotReturnIf(false)] bool condition, string format, params object[] args)
            {
                if (!condition)
                    throw new InvalidOperationException("Precondition failed: " + string.Format(format, args));
            }
        }

        /// <summary>
        /// <c>Failed(condition, message)</c> throws when the invariant does not hold (condition is false).
        /// </summary>
        public static class Invariant
        {
            /// <summary>
            /// Same contract as Precondition.Failed, with "Invariant failed" as the message prefix;
            /// there is no format overload.
            /// </summary>
            public static void Failed([DoesNotReturnIf(false)] bool condition, [CallerArgumentExpression(nameof(condition))] string? message = null)
            {
                if (!condition)
                    throw new InvalidOperationException($"Invariant failed: {message}");
            }
        }

        /// <summary>
        /// Answers emptiness with as little work as possible: it uses a known count when the value
        /// is a generic, read-only or non-generic collection, tried in that order, so a type
        /// implementing several of them is caught by the first match.
        /// </summary>
        private static bool IsEmpty<T>(IEnumerable<T> value)
        {
            switch (value)
            {
                case ICollection<T> collection:
                    return collection.Count == 0;
                case IReadOnlyCollection<T> readOnlyCollection:
                    return readOnlyCollection.Count == 0;
                case ICollection collection:
                    return collection.Count == 0;
            }

            // Any other sequence is enumerated for at most one element and its enumerator is
            // disposed; only MoveNext is called, and no element is read.
            using (var enumerator = value.GetEnumerator())
                return !enumerator.MoveNext();
        }
    }
}

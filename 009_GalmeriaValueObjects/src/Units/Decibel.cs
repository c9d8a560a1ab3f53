/*
 * Immutable decibel level with a public constructor. Levels are added and subtracted as plain
 * numbers, compared with > and <, and printed rounded to two decimals in invariant culture.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace Galmeria.ValueObjects.Units
{
    /// <summary>
    /// Децибелы
    /// дБ, max 140 dB(A)
    /// </summary>
    public struct Decibel
    {
        public double Value { get; }

        public Decibel(double value)
        {
            Value = value;
        }

        public static Decibel operator -(Decibel first, Decibel second) =>
            new Decibel(first.Value - second.Value);

        /// <summary>
        /// Adds the numbers directly, so 60 dB + 60 dB gives 120 dB.
        /// </summary>
        public static Decibel operator +(Decibel first, Decibel second) =>
            new Decibel(first.Value + second.Value);

        /// <summary>
        /// Only &gt; and &lt; are defined here; there are no &gt;=, &lt;= or == overloads.
        /// </summary>
        public static bool operator >(Decibel first, Decibel second) =>
            first.Value > second.Value;

        public static bool operator <(Decibel first, Decibel second) =>
            first.Value < second.Value;

        /// <inheritdoc />
        [SuppressMessage("ReSharper", "RedundantNameQualifier")]
        public override string ToString() => Math.Round(Value, 2).ToString(CultureInfo.InvariantCulture);
    }
}

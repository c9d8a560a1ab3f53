using System;
using System.Runtime.CompilerServices;

namespace Guard
{
    /// <summary>
    /// The extension form <c>value.ThrowIf().IsNull()</c>.
    /// </summary>
    public static class ThrowIfExtensions
    {
        public static ThrowIfTarget<T> ThrowIf<T>(this T? value, [CallerArgumentExpression(nameof(value))] string? name = null)
            => new ThrowIfTarget<T>(value, name);
    }

    public readonly struct ThrowIfTarget<T>
    {
        private readonly T? _value;
        private readonly string? _name;

        internal ThrowIfTarget(T? value, string? name)
        {
            _value = value;
            _name = name;
        }

        /// <summary>
        /// Throws <see cref="ArgumentNullException"/> when the value is null; <paramref name="name"/>
        /// overrides the expression the check was called on.
        /// </summary>
        public void IsNull(string? name = null)
        {
            if (_value is null)
                throw new ArgumentNullException(name ?? _name);
        }
    }
}

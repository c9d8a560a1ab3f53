using System;
using System.Collections.Generic;

namespace Galmeria.Functional
{
    /// <summary>
    /// A value that may be absent. <c>default</c> equals <see cref="None"/>; any T converts implicitly
    /// to a present value.
    /// </summary>
    public readonly struct Optional<T> : IEquatable<Optional<T>>
    {
        private readonly T _value;

        private Optional(T value)
        {
            _value = value;
            HasValue = true;
        }

        public static Optional<T> None => default;

        public bool HasValue { get; }

        /// <summary>
        /// Throws <see cref="InvalidOperationException"/> when there is no value.
        /// </summary>
        public T Value => HasValue ? _value : throw new InvalidOperationException("Optional has no value.");

        public T ValueOrDefault(T defaultValue) => HasValue ? _value : defaultValue;

        public static implicit operator Optional<T>(T value) => new Optional<T>(value);

        public bool Equals(Optional<T> other)
            => HasValue == other.HasValue && (!HasValue || EqualityComparer<T>.Default.Equals(_value, other._value));

        public override bool Equals(object? obj) => obj is Optional<T> other && Equals(other);

        public override int GetHashCode() => HasValue ? EqualityComparer<T>.Default.GetHashCode(_value!) : 0;

        public override string ToString() => HasValue ? _value?.ToString() ?? string.Empty : "None";
    }
}

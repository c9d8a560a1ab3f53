/*
 * Wraps another enumerator in struct enumerators that map or filter its elements lazily, one inner
 * MoveNext at a time. The inner enumerator is held by its generic type, so a struct inner
 * enumerator is called directly without boxing. Copying either struct also copies the inner
 * enumerator's position.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Galmeria.StructLinq.Enumerators
{
    /// <summary>
    /// Projects each element of the wrapped enumerator; nothing is allocated per element.
    /// </summary>
    public struct SelectEnumerator<TSource, TResult, TEnumerator> : IEnumerator<TResult>
        where TEnumerator : IEnumerator<TSource>
    {
        /// <summary>
        /// This field is not readonly because MoveNext must advance the inner enumerator in place.
        /// A readonly struct field would make each call run on a defensive copy that never moves.
        /// </summary>
        private TEnumerator _enumerator;
        private readonly Func<TSource, TResult> _selector;

        public SelectEnumerator(TEnumerator enumerator, Func<TSource, TResult> selector)
        {
            Guard.ThrowIf.Argument.IsNull(selector);
            _enumerator = enumerator;
            _selector = selector;
            Current = default!;
        }

        public TResult Current { get; private set; }

        object? IEnumerator.Current => Current;

        public bool MoveNext()
        {
            if (!_enumerator.MoveNext())
            {
                Current = default!;
                return false;
            }

            // The selector runs once per element here, and Current caches its result, so reading
            // Current several times does not call the selector again. Current is default before
            // the first MoveNext, after the end and after Reset.
            Current = _selector(_enumerator.Current);
            return true;
        }

        public void Reset()
        {
            _enumerator.Reset();
            Current = default!;
        }

        public void Dispose() => _enumerator.Dispose();
    }

    /// <summary>
    /// Yields the elements of the wrapped enumerator that satisfy the predicate.
    /// </summary>
    public struct WhereEnumerator<TSource, TEnumerator> : IEnumerator<TSource>
        where TEnumerator : IEnumerator<TSource>
    {
        private TEnumerator _enumerator;
        private readonly Predicate<TSource> _predicate;

        public WhereEnumerator(TEnumerator enumerator, Predicate<TSource> predicate)
        {
            Guard.ThrowIf.Argument.IsNull(predicate);
            _enumerator = enumerator;
            _predicate = predicate;
        }

        public TSource Current => _enumerator.Current;

        object? IEnumerator.Current => Current;

        public bool MoveNext()
        {
            // Skips elements that don't match and returns false only when the inner enumerator is
            // exhausted. For example, over 1, 2, 3 with x > 1, the first call advances twice and
            // yields 2.
            while (_enumerator.MoveNext())
            {
                if (_predicate(_enumerator.Current))
                    return true;
            }

            return false;
        }

        public void Reset() => _enumerator.Reset();

        public void Dispose() => _enumerator.Dispose();
    }
}

/*
 * Keeps a one-to-one map between two types with lookup in both directions. It is backed by one
 * dictionary for each direction, and Add fills both together.
 */
using System.Collections.Generic;
using Guard;

namespace Galmeria.RPlatform.Realization
{
    internal sealed class TwoSidedDictionary<T1, T2>
    {
        private readonly Dictionary<T1, T2> _dictionary1 = new Dictionary<T1, T2>();
        private readonly Dictionary<T2, T1> _dictionary2 = new Dictionary<T2, T1>();

        /// <summary>
        /// If either side repeats a value added earlier, Dictionary.Add throws ArgumentException.
        /// </summary>
        public void Add(T1 first, T2 second)
        {
            ThrowIf.Argument.IsNull(first, nameof(first));
            ThrowIf.Argument.IsNull(second, nameof(second));

            _dictionary1.Add(first, second);
            _dictionary2.Add(second, first);
        }

        public T2 Get(T1 key)
        {
            ThrowIf.Argument.IsNull(key, nameof(key));

            return _dictionary1[key];
        }

        /// <summary>
        /// When T1 and T2 are the same type, the two Get overloads have the same signature, so any
        /// call to Get becomes ambiguous and does not compile.
        /// </summary>
        public T1 Get(T2 key)
        {
            ThrowIf.Argument.IsNull(key, nameof(key));

            return _dictionary2[key];
        }
    }
}

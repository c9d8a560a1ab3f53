/*
 * Holds either a value or nothing, and the value is read only through TryGetData.
 */
using System.Diagnostics.CodeAnalysis;

namespace Galmeria.ModelsRepository.Products
{
    public sealed class TraversalResult<T>
    {
        [MaybeNull] private readonly T _data;
        private readonly bool _hasValue;

        /// <summary>
        /// With no data, _hasValue stays false, so TryGetData reports false.
        /// </summary>
        public TraversalResult()
        {
        }

        public TraversalResult(T data)
        {
            // Null data is rejected, so a result with a value never holds null through this
            // constructor.
            Guard.ThrowIf.Argument.IsNull(data, nameof(data));

            _data = data;
            _hasValue = true;
        }

        public bool TryGetData([MaybeNullWhen(false)] out T data)
        {
            // Checks the flag rather than the data, so a default value of a value type is still
            // returned when it was supplied.
            if (_hasValue)
            {
                data = _data;

                return true;
            }

            data = default;

            return false;
        }
    }
}

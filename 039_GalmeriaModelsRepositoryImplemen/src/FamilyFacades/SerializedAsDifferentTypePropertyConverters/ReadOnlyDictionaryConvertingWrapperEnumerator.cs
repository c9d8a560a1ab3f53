/*
 * Enumerates a dictionary's original entries and yields each one with its key and value converted.
 * Moving, resetting and disposing are all forwarded to the original enumerator.
 */
using System.Collections;
using System.Collections.Generic;
using Guard;

namespace Galmeria.ModelsRepository.Implementation.FamilyFacades.SerializedAsDifferentTypePropertyConverters
{
    sealed class ReadOnlyDictionaryConvertingWrapperEnumerator<TOriginalKey, TOriginalValue, TConvertedKey, TConvertedValue> : IEnumerator<KeyValuePair<TConvertedKey, TConvertedValue>>
    {
        private readonly BidirectionalSingleValueConverter<TOriginalKey, TConvertedKey> _keyConverter;
        private readonly BidirectionalSingleValueConverter<TOriginalValue, TConvertedValue> _valueConverter;
        private readonly IEnumerator<KeyValuePair<TOriginalKey, TOriginalValue>> _originalEnumerator;

        public ReadOnlyDictionaryConvertingWrapperEnumerator(BidirectionalSingleValueConverter<TOriginalKey, TConvertedKey> keyConverter,
            BidirectionalSingleValueConverter<TOriginalValue, TConvertedValue> valueConverter,
            IEnumerator<KeyValuePair<TOriginalKey, TOriginalValue>> originalEnumerator)
        {
            ThrowIf.Argument.IsNull(originalEnumerator, nameof(originalEnumerator));
            _originalEnumerator = originalEnumerator;
            _keyConverter = keyConverter;
            _valueConverter = valueConverter;
        }

        /// <summary>
        /// The position is held only by the original enumerator; this class keeps no state of its
        /// own beyond it.
        /// </summary>
        public bool MoveNext() => _originalEnumerator.MoveNext();

        public void Reset() => _originalEnumerator.Reset();

        public KeyValuePair<TConvertedKey, TConvertedValue> Current
        {
            get
            {
                // Conversion runs on every read of Current. Reading Current twice for one entry
                // therefore calls both converters twice and may return distinct objects.
                var original = _originalEnumerator.Current;
                var convertedKey = _keyConverter.Convert(original.Key);
                var convertedValue = _valueConverter.Convert(original.Value);

                return new KeyValuePair<TConvertedKey, TConvertedValue>(convertedKey, convertedValue);
            }
        }

        /// <summary>
        /// The non-generic Current boxes the converted KeyValuePair.
        /// </summary>
        object IEnumerator.Current => Current;

        /// <summary>
        /// Disposing this enumerator also disposes the original enumerator passed to the
        /// constructor.
        /// </summary>
        public void Dispose() => _originalEnumerator.Dispose();
    }
}

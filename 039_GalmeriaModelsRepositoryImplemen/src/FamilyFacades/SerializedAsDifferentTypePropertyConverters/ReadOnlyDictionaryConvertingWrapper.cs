/*
 * Presents a dictionary under converted key and value types without copying it. Lookups convert
 * the requested key backward to the original key type and then search the underlying dictionary.
 * Reads and enumeration convert keys and values forward each time they are produced. Correct
 * results depend on the two key directions being inverse: if ConvertBack(Convert(k)) differs from
 * k, enumerated keys may not be found by ContainsKey or the indexer.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Guard;

namespace Galmeria.ModelsRepository.Implementation.FamilyFacades.SerializedAsDifferentTypePropertyConverters
{
    /// <summary>
    /// Представляет коллекцию пар ключей и значений, которая обертывает коллекцию <see cref="IReadOnlyDictionary{TKey,TValue}"/>
    /// с корректированием элементов под требуемые типы ключа и значения.
    /// </summary>
    sealed class ReadOnlyDictionaryConvertingWrapper<TOriginalKey, TOriginalValue, TConvertedKey, TConvertedValue> : IReadOnlyDictionary<TConvertedKey, TConvertedValue>
    {
        private readonly BidirectionalSingleValueConverter<TOriginalKey, TConvertedKey> _keyConverter;
        private readonly BidirectionalSingleValueConverter<TOriginalValue, TConvertedValue> _valueConverter;
        private readonly IReadOnlyDictionary<TOriginalKey, TOriginalValue> _originalDictionary;

        public ReadOnlyDictionaryConvertingWrapper(BidirectionalSingleValueConverter<TOriginalKey, TConvertedKey> keyConverter,
            BidirectionalSingleValueConverter<TOriginalValue, TConvertedValue> valueConverter,
            IReadOnlyDictionary<TOriginalKey, TOriginalValue> originalDictionary)
        {
            // The converters are structs and are not checked; only the wrapped dictionary must be
            // non-null.
            ThrowIf.Argument.IsNull(originalDictionary, nameof(originalDictionary));
            _originalDictionary = originalDictionary;
            _keyConverter = keyConverter;
            _valueConverter = valueConverter;
        }

        public IEnumerator<KeyValuePair<TConvertedKey, TConvertedValue>> GetEnumerator()
            => new ReadOnlyDictionaryConvertingWrapperEnumerator<TOriginalKey, TOriginalValue, TConvertedKey, TConvertedValue>(_keyConverter, _valueConverter, _originalDictionary.GetEnumerator());

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        /// <summary>
        /// Taken from the original dictionary, so it counts original entries even when two original
        /// keys convert to the same key.
        /// </summary>
        public int Count => _originalDictionary.Count;

        /// <summary>
        /// For example, with keys stored as int and exposed as string, ContainsKey("5") converts
        /// "5" back to 5 and asks the original dictionary for 5.
        /// </summary>
        public bool ContainsKey(TConvertedKey key) => _originalDictionary.ContainsKey(_keyConverter.ConvertBack(key));

        public bool TryGetValue(TConvertedKey key, [MaybeNullWhen(false)] out TConvertedValue value)
        {
            if (_originalDictionary.TryGetValue(_keyConverter.ConvertBack(key), out var originalValue))
            {
                // Only a found value is converted; a miss runs no value converter.
                value = _valueConverter.Convert(originalValue);
                return true;
            }

            value = default;
            return false;
        }

        public TConvertedValue this[TConvertedKey key]
        {
            get
            {
                if (!TryGetValue(key, out var value))
                {
                    // Only the indexer throws for a missing key; TryGetValue returns false for the
                    // same key.
                    throw new KeyNotFoundException("Converted key is not present in underlying dictionary.");
                }

                return value;
            }
        }

        /// <summary>
        /// Keys and Values are lazy, so each enumeration converts every item again.
        /// </summary>
        public IEnumerable<TConvertedKey> Keys => _originalDictionary.Keys.Select(key => _keyConverter.Convert(key));

        public IEnumerable<TConvertedValue> Values => _originalDictionary.Values.Select(value => _valueConverter.Convert(value));
    }
}

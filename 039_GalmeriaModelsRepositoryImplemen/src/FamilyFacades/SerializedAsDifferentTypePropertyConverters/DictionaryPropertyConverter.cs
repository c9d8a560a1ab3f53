/*
 * Converts a dictionary property between its stored key and value types and the types the facade
 * exposes, by building element converters from two single-value converters. Neither direction
 * copies entries. Each call returns a read-only wrapper over the given dictionary that converts
 * keys and values as they are read.
 */
using System.Collections.Generic;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Guard;

namespace Galmeria.ModelsRepository.Implementation.FamilyFacades.SerializedAsDifferentTypePropertyConverters
{
    sealed class DictionaryPropertyConverter<TSerializedKey, TSerializedValue, TKey, TValue> : SerializedAsDifferentTypeFamilyFacadePropertyConverter<IReadOnlyDictionary<TSerializedKey, TSerializedValue>, IReadOnlyDictionary<TKey, TValue>>
    {
        private readonly BidirectionalSingleValueConverter<TSerializedKey, TKey> _keyConverter;
        private readonly BidirectionalSingleValueConverter<TSerializedValue, TValue> _valueConverter;

        public DictionaryPropertyConverter(ISerializedAsDifferentTypeFamilyFacadePropertyConverter<TSerializedKey, TKey> keyConverter,
            ISerializedAsDifferentTypeFamilyFacadePropertyConverter<TSerializedValue, TValue> valueConverter)
        {
            ThrowIf.Argument.IsNull(valueConverter, nameof(valueConverter));
            ThrowIf.Argument.IsNull(keyConverter, nameof(keyConverter));
            // The method groups bind to the given converter objects, so FromSerializedValue
            // becomes the forward delegate and ToSerializedValue the backward one.
            _keyConverter = new BidirectionalSingleValueConverter<TSerializedKey, TKey>(keyConverter.FromSerializedValue, keyConverter.ToSerializedValue);
            _valueConverter = new BidirectionalSingleValueConverter<TSerializedValue, TValue>(valueConverter.FromSerializedValue, valueConverter.ToSerializedValue);
        }

        public override IReadOnlyDictionary<TKey, TValue> FromSerializedValue(IReadOnlyDictionary<TSerializedKey, TSerializedValue> value)
        {
            ThrowIf.Argument.IsNull(value, nameof(value));
            return new ReadOnlyDictionaryConvertingWrapper<TSerializedKey, TSerializedValue, TKey, TValue>(_keyConverter, _valueConverter, value);
        }

        public override IReadOnlyDictionary<TSerializedKey, TSerializedValue> ToSerializedValue(IReadOnlyDictionary<TKey, TValue> value)
        {
            ThrowIf.Argument.IsNull(value, nameof(value));
            // The reversed converters make ToSerializedValue the forward direction. As a result,
            // looking up a serialized key in the result runs that key through FromSerializedValue
            // and then searches the facade-typed dictionary.
            return new ReadOnlyDictionaryConvertingWrapper<TKey, TValue, TSerializedKey, TSerializedValue>(_keyConverter.ReverseConverter, _valueConverter.ReverseConverter, value);
        }
    }
}

/*
 * Turns a read-only dictionary into two parallel lists and back, running each key and value
 * through the converters given at construction. ToDto walks the pairs once and appends the
 * converted key and value together, so index i of Keys always matches index i of Values. FromDto
 * relies on that pairing to rebuild a new Dictionary sized to the stored count.
 */
namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    /// <summary> Converts a dictionary with the converters of its keys and values. </summary>
    public sealed class DtoDictionaryConverter<TKey, TDtoKey, TValue, TDtoValue>
        : DtoConverter<IReadOnlyDictionary<TKey, TValue>, DtoDictionary<TDtoKey, TDtoValue>>
        where TKey : notnull
    {
        private readonly IDtoConverter<TKey, TDtoKey> _keyConverter;
        private readonly IDtoConverter<TValue, TDtoValue> _valueConverter;

        public DtoDictionaryConverter(IDtoConverter<TKey, TDtoKey> keyConverter, IDtoConverter<TValue, TDtoValue> valueConverter)
        {
            Guard.ThrowIf.Argument.IsNull(keyConverter, nameof(keyConverter));
            Guard.ThrowIf.Argument.IsNull(valueConverter, nameof(valueConverter));

            _keyConverter = keyConverter;
            _valueConverter = valueConverter;
        }

        public override DtoDictionary<TDtoKey, TDtoValue> ToDto(IReadOnlyDictionary<TKey, TValue> objInstance)
        {
            Guard.ThrowIf.Argument.IsNull(objInstance, nameof(objInstance));

            var dto = new DtoDictionary<TDtoKey, TDtoValue>();
            foreach (var pair in objInstance)
            {
                dto.Keys.Add(_keyConverter.ToDto(pair.Key));
                dto.Values.Add(_valueConverter.ToDto(pair.Value));
            }

            return dto;
        }

        public override IReadOnlyDictionary<TKey, TValue> FromDto(DtoDictionary<TDtoKey, TDtoValue> dtoObject)
        {
            Guard.ThrowIf.Argument.IsNull(dtoObject, nameof(dtoObject));

            // A stored DTO may lack a list or have lists of different lengths; either breaks the
            // pairing, so it is rejected before any element is converted.
            if (dtoObject.Keys is null || dtoObject.Values is null || dtoObject.Keys.Count != dtoObject.Values.Count)
            {
                throw new DtoWasNotInitException(dtoObject.ToString() ?? string.Empty);
            }

            var dictionary = new Dictionary<TKey, TValue>(dtoObject.Keys.Count);
            for (var i = 0; i < dtoObject.Keys.Count; i++)
            {
                // Dictionary.Add throws if two stored keys convert to equal keys, so duplicates
                // fail here instead of one entry silently replacing another.
                dictionary.Add(_keyConverter.FromDto(dtoObject.Keys[i]), _valueConverter.FromDto(dtoObject.Values[i]));
            }

            return dictionary;
        }
    }
}

/*
 * Holds a pair of delegates that convert values one way and back; the list and dictionary wrappers
 * use it to convert single elements as they are read.
 */
using System;
using Guard;

namespace Galmeria.ModelsRepository.Implementation.FamilyFacades.SerializedAsDifferentTypePropertyConverters
{
    /// <summary>
    /// Двустороннее преобразование значений между типами <typeparamref name="TOriginal"/> и <typeparamref name="TConverted"/> (в обоих направлениях).
    /// </summary>
    readonly struct BidirectionalSingleValueConverter<TOriginal, TConverted>
    {
        private readonly Func<TOriginal, TConverted> _forwardConverter;
        private readonly Func<TConverted, TOriginal> _backwardConverter;

        /// <summary>
        /// Both delegates are required. A default-constructed instance skips this check and holds
        /// null delegates.
        /// </summary>
        public BidirectionalSingleValueConverter(Func<TOriginal, TConverted> forwardConverter, Func<TConverted, TOriginal> backwardConverter)
        {
            ThrowIf.Argument.IsNull(backwardConverter, nameof(backwardConverter));
            ThrowIf.Argument.IsNull(forwardConverter, nameof(forwardConverter));
            _forwardConverter = forwardConverter;
            _backwardConverter = backwardConverter;
        }

        public TConverted Convert(TOriginal value) => _forwardConverter(value);

        public TOriginal ConvertBack(TConverted value) => _backwardConverter(value);

        /// <summary>
        /// Builds a new instance with the two delegates swapped. For example, an int-to-string
        /// converter with forward ToString and backward Parse becomes a string-to-int converter
        /// whose Convert calls Parse.
        /// </summary>
        public BidirectionalSingleValueConverter<TConverted, TOriginal> ReverseConverter => new BidirectionalSingleValueConverter<TConverted, TOriginal>(_backwardConverter, _forwardConverter);
    }
}

/*
 * Converts a list property element by element between the stored and facade element types, using
 * one element converter for both directions. Each call wraps the given list rather than copying
 * it, so elements are converted when they are read from the result.
 */
using System.Collections.Generic;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Guard;

namespace Galmeria.ModelsRepository.Implementation.FamilyFacades.SerializedAsDifferentTypePropertyConverters
{
    sealed class ListPropertyConverter<TSerializedElement, TElement> : SerializedAsDifferentTypeFamilyFacadePropertyConverter<IReadOnlyList<TSerializedElement>, IReadOnlyList<TElement>>
    {
        private readonly BidirectionalSingleValueConverter<TSerializedElement,TElement> _elementConverter;

        public ListPropertyConverter(ISerializedAsDifferentTypeFamilyFacadePropertyConverter<TSerializedElement, TElement> elementConverter)
        {
            ThrowIf.Argument.IsNull(elementConverter, nameof(elementConverter));
            _elementConverter = new BidirectionalSingleValueConverter<TSerializedElement, TElement>(elementConverter.FromSerializedValue, elementConverter.ToSerializedValue);;
        }

        public override IReadOnlyList<TElement> FromSerializedValue(IReadOnlyList<TSerializedElement> listValue)
        {
            ThrowIf.Argument.IsNull(listValue, nameof(listValue));
            // Null lists are rejected here, so a missing stored list surfaces as an argument error
            // instead of an empty result.
            return new ReadOnlyListConvertingWrapper<TSerializedElement, TElement>(_elementConverter, listValue);
        }

        public override IReadOnlyList<TSerializedElement> ToSerializedValue(IReadOnlyList<TElement> listValue)
        {
            ThrowIf.Argument.IsNull(listValue, nameof(listValue));
            // The reversed converter turns each facade element back into its stored form through
            // ToSerializedValue.
            return new ReadOnlyListConvertingWrapper<TElement, TSerializedElement>(_elementConverter.ReverseConverter, listValue);
        }
    }
}

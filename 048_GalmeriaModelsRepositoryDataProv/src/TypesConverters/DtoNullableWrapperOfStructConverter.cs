using System;
using Galmeria.CommonValueObjects;
using Guard;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    /// <summary> Represents converter between Nullable value type and data transfer object for this list. </summary>
    /// <typeparam name="TElement"> Nullable type. </typeparam>
    /// <typeparam name="TDtoElement"> Type of the DTO element of the Nullable value type. </typeparam>
    public sealed class DtoNullableWrapperOfStructConverter<TElement, TDtoElement> : DtoConverter<NullableWrapperOfStruct<TElement>, DtoNullableWrapperOfStruct<TDtoElement>> where TElement : struct where TDtoElement : struct
    {
        private readonly IDtoConverter<TElement, TDtoElement> _dtoConverter;

        /// <summary> Initializes a new instance of the <see cref="DtoNullableWrapperOfStructConverter{TElement,TDtoElement}"/>. </summary>
        /// <param name="dtoConverter">Converter between conversion types.</param>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="dtoConverter"/> is null.</exception>
        public DtoNullableWrapperOfStructConverter(IDtoConverter<TElement, TDtoElement> dtoConverter)
        {
            ThrowIf.Argument.IsNull(dtoConverter, nameof(dtoConverter));

            _dtoConverter = dtoConverter;
        }

        /// <summary> Create DTO for specified object. </summary>
        /// <param name="nullableWrapper"> Object for conversion. </param>
        /// <returns> Filled DTO. </returns>
        public override DtoNullableWrapperOfStruct<TDtoElement> ToDto(NullableWrapperOfStruct<TElement> nullableWrapper)
        {
            TElement? element = nullableWrapper.Value;
            
            return new DtoNullableWrapperOfStruct<TDtoElement>(
                new NullableWrapperOfStruct<TDtoElement>(element is null ? null : _dtoConverter.ToDto(element.Value)));
        }

        /// <summary> Create object from specified DTO. </summary>
        /// <param name="dtoNullableWrapper"> DTO for conversion. </param>
        /// <returns> Object builded from specified DTO. </returns>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="dtoNullableWrapper"/> is null.</exception>
        public override NullableWrapperOfStruct<TElement> FromDto(DtoNullableWrapperOfStruct<TDtoElement> dtoNullableWrapper)
        {
            ThrowIf.Argument.IsNull(dtoNullableWrapper, nameof(dtoNullableWrapper));

            TDtoElement? dtoElement = dtoNullableWrapper.DtoElement;
            
            // Null maps back to an empty wrapper; only a present value is converted by the element
            // converter.
            return new NullableWrapperOfStruct<TElement>(dtoElement is null ? null : _dtoConverter.FromDto(dtoElement.Value));
        }
    }
}

using System;
using Galmeria.CommonValueObjects;
using Guard;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    /// <summary> Represents converter between Nullable value type and data transfer object for this list. </summary>
    /// <typeparam name="TElement"> Nullable type. </typeparam>
    /// <typeparam name="TDtoElement"> Type of the DTO element of the Nullable value type. </typeparam>
    public sealed class DtoNullableWrapperOfClassConverter<TElement, TDtoElement> : DtoConverter<NullableWrapperOfClass<TElement>, DtoNullableWrapperOfClass<TDtoElement>> where TElement : class where TDtoElement : class
    {
        /// <summary>
        /// Used only when a value is present; absent values pass through as null without calling
        /// it.
        /// </summary>
        private readonly IDtoConverter<TElement, TDtoElement> _dtoConverter;

        /// <summary> Initializes a new instance of the <see cref="DtoNullableWrapperOfClassConverter{TElement,TDtoElement}"/>. </summary>
        /// <param name="dtoConverter">Converter between conversion types.</param>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="dtoConverter"/> is null.</exception>
        public DtoNullableWrapperOfClassConverter(IDtoConverter<TElement, TDtoElement> dtoConverter)
        {
            ThrowIf.Argument.IsNull(dtoConverter, nameof(dtoConverter));

            _dtoConverter = dtoConverter;
        }

        /// <summary> Create DTO for specified object. </summary>
        /// <param name="nullableWrapper"> Object for conversion. </param>
        /// <returns> Filled DTO. </returns>
        public override DtoNullableWrapperOfClass<TDtoElement> ToDto(NullableWrapperOfClass<TElement> nullableWrapper)
        {
            TElement? element = nullableWrapper.Value;
            
            // A null inner value stays null and is never given to the element converter.
            return new DtoNullableWrapperOfClass<TDtoElement>(
                new NullableWrapperOfClass<TDtoElement>(element is null ? default : _dtoConverter.ToDto(element)));
        }

        /// <summary> Create object from specified DTO. </summary>
        /// <param name="dtoNullableWrapper"> DTO for conversion. </param>
        /// <returns> Object builded from specified DTO. </returns>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="dtoNullableWrapper"/> is null.</exception>
        public override NullableWrapperOfClass<TElement> FromDto(DtoNullableWrapperOfClass<TDtoElement> dtoNullableWrapper)
        {
            ThrowIf.Argument.IsNull(dtoNullableWrapper, nameof(dtoNullableWrapper));

            TDtoElement? dtoElement = dtoNullableWrapper.DtoElement;
            
            // A null DtoElement becomes an empty wrapper, not an error; only a null DTO itself
            // throws.
            return new NullableWrapperOfClass<TElement>(dtoElement is null ? null : _dtoConverter.FromDto(dtoElement));
        }
    }
}

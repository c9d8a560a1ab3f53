using System;
using Galmeria.CommonValueObjects;
using Guard;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    /// <summary> Represents data transfer object for object with Nullable type. </summary>
    /// <typeparam name="TDtoElement"> Element type. </typeparam>
    [Serializable]
    public sealed class DtoNullableWrapperOfStruct<TDtoElement> where TDtoElement : struct
    {
        /// <summary> Initializes a new instance of <see cref="DtoNullableWrapperOfStruct{TDtoElement}"/> with default values. </summary>
        public DtoNullableWrapperOfStruct()
        {
        }

        /// <summary> Initializes a new instance of <see cref="DtoNullableWrapperOfStruct{TDtoElement}"/> with specified DTO element. </summary>
        /// <param name="nullableElement"> DTO element. </param>
        public DtoNullableWrapperOfStruct(NullableWrapperOfStruct<TDtoElement> nullableElement)
        {
            // An empty wrapper leaves DtoElement null, so "no value" is kept distinct from
            // default(TDtoElement), for example 0.
            DtoElement = nullableElement.Value;
        }

        /// <summary> Gets or sets DTO element. </summary>
        public TDtoElement? DtoElement { get; set; }
    }
}

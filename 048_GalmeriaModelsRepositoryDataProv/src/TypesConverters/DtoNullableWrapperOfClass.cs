using System;
using Galmeria.CommonValueObjects;
using Guard;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    /// <summary> Represents data transfer object for object with Nullable type. </summary>
    /// <typeparam name="TDtoElement"> Element type. </typeparam>
    [Serializable]
    public sealed class DtoNullableWrapperOfClass<TDtoElement> where TDtoElement : class
    {
        /// <summary> Initializes a new instance of <see cref="DtoNullableWrapperOfClass{TDtoElement}"/> with default values. </summary>
        public DtoNullableWrapperOfClass()
        {
        }

        /// <summary> Initializes a new instance of <see cref="DtoNullableWrapperOfClass{TDtoElement}"/> with specified DTO element. </summary>
        /// <param name="nullableElement"> DTO element. </param>
        public DtoNullableWrapperOfClass(NullableWrapperOfClass<TDtoElement> nullableElement)
        {
            // A wrapper holding null gives a DTO with a null DtoElement; that is how an absent
            // value is stored.
            DtoElement = nullableElement.Value;
        }

        /// <summary> Gets or sets DTO element. </summary>
        public TDtoElement? DtoElement { get; set; }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using Guard;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    /// <summary> Represents converter between list and data transfer object for this list. </summary>
    /// <typeparam name="TElement"> Type of the element of the list. </typeparam>
    /// <typeparam name="TDtoElement"> Type of the DTO element of the DTO list. </typeparam>
    public sealed class DtoListConverter<TElement, TDtoElement> : DtoConverter<IReadOnlyList<TElement>, DtoList<TDtoElement>>
    {
        /// <summary>
        /// Converts each element; the list converter adds only the null checks and the list
        /// wrapping.
        /// </summary>
        private readonly IDtoConverter<TElement, TDtoElement> _dtoConverter;

        /// <summary> Initializes a new instance of the <see cref="DtoListConverter{TElement,TDtoElement}"/>. </summary>
        /// <param name="dtoConverter">Converter between conversion types.</param>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="dtoConverter"/> is null.</exception>
        public DtoListConverter(IDtoConverter<TElement, TDtoElement> dtoConverter)
        {
            ThrowIf.Argument.IsNull(dtoConverter, nameof(dtoConverter));

            _dtoConverter = dtoConverter;
        }

        /// <summary> Create DTO for specified object. </summary>
        /// <param name="sourceList"> Object for conversion. </param>
        /// <returns> Filled DTO. </returns>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="sourceList"/> is null.</exception>
        public override DtoList<TDtoElement> ToDto(IReadOnlyList<TElement> sourceList)
        {
            ThrowIf.Argument.IsNull(sourceList, nameof(sourceList));

            // Select is lazy, but the DtoList constructor calls ToList, so every element is
            // converted here, before the method returns.
            return new DtoList<TDtoElement>(sourceList.Select(_dtoConverter.ToDto));
        }

        /// <summary> Create object from specified DTO. </summary>
        /// <param name="dtoList"> DTO for conversion. </param>
        /// <returns> Object builded from specified DTO. </returns>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="dtoList"/> is null.</exception>
        /// <exception cref="DtoWasNotInitException"><see cref="DtoList{TDtoElement}.DtoElements"/> of <paramref name="dtoList"/> is null.</exception>
        public override IReadOnlyList<TElement> FromDto(DtoList<TDtoElement> dtoList)
        {
            ThrowIf.Argument.IsNull(dtoList, nameof(dtoList));

            // A deserializer can leave DtoElements null even though the property has an
            // initializer; that case throws instead of giving an empty list.
            if (dtoList.DtoElements is null)
                throw new DtoWasNotInitException(dtoList.ToString() ?? string.Empty);

            // Elements are converted in order, so positions match the stored list; an element that
            // fails to convert fails the whole list.
            var list = new List<TElement>(dtoList.DtoElements.Count);
            foreach (var dtoListElement in dtoList.DtoElements)
            {
                list.Add(_dtoConverter.FromDto(dtoListElement));
            }

            return list;
        }
    }
}

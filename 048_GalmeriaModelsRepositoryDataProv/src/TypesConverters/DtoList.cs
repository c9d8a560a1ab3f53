using System;
using System.Collections.Generic;
using System.Linq;
using Guard;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    /// <summary> Represents data transfer object for lists. </summary>
    /// <typeparam name="TDtoElement"> Type of the DTO element. </typeparam>
    [Serializable]
    public sealed class DtoList<TDtoElement>
    {
        /// <summary> Initializes a new instance of DtoList with default values. </summary>
        public DtoList()
        {}

        /// <summary> Initializes a new instance of DtoList using specified dto elements. </summary>
        /// <param name="dtoElements"> DTO elements of list. </param>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="dtoElements"/> is null.</exception>
        public DtoList(IEnumerable<TDtoElement> dtoElements)
        {
            ThrowIf.Argument.IsNull(dtoElements, nameof(dtoElements));

            // ToList copies the elements, so later changes to the source sequence do not reach
            // this DTO.
            DtoElements = dtoElements.ToList();
        }

        /// <summary> Gets a list of DTO elements. </summary>
        public List<TDtoElement> DtoElements { get; set; } = new();
    }
}

/*
 * Serializable wrapper that carries set elements as a list, which starts empty.
 */
using System.Diagnostics;
using System.Runtime.Serialization;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    [Serializable]
    [DebuggerDisplay("Count = {DtoElements.Count}")]
    public sealed class DtoSet<TDtoElement>
    {
        public DtoSet() { }

        public DtoSet(IEnumerable<TDtoElement> dtoElements)
        {
            Guard.ThrowIf.Argument.IsNull(dtoElements, nameof(dtoElements));

            // ToList takes a snapshot, so later changes to the source sequence do not reach this
            // DTO. The public setter can still replace the list, even with null.
            DtoElements = dtoElements.ToList();
        }

        [DataMember]
        public List<TDtoElement> DtoElements { get; set; } = new();
    }
}

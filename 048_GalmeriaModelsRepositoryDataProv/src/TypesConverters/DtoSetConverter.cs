/*
 * Converts a read-only set to a DtoSet and back by handing every element to the element converter
 * supplied at construction, which must not be null.
 */
namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    public sealed class DtoSetConverter<TElement, TDtoElement> : DtoConverter<IReadOnlySet<TElement>, DtoSet<TDtoElement>>
    {
        public DtoSetConverter(IDtoConverter<TElement, TDtoElement> dtoConverter)
        {
            Guard.ThrowIf.Argument.IsNull(dtoConverter, nameof(dtoConverter));

            _dtoConverter = dtoConverter;
        }

        public override DtoSet<TDtoElement> ToDto(IReadOnlySet<TElement> sourceSet)
        {
            Guard.ThrowIf.Argument.IsNull(sourceSet, nameof(sourceSet));
            // Elements go into the DTO list in whatever order the source set enumerates them.
            return new DtoSet<TDtoElement>(sourceSet.Select(_dtoConverter.ToDto));
        }

        public override IReadOnlySet<TElement> FromDto(DtoSet<TDtoElement> dtoSet)
        {
            Guard.ThrowIf.Argument.IsNull(dtoSet, nameof(dtoSet));
            // DtoSet does not override ToString, so the message is its default type-name text.
            var dtoElements = dtoSet.DtoElements ?? throw new DtoWasNotInitException(dtoSet.ToString() ?? string.Empty);

            // Elements that convert to equal values collapse: two DTO entries that map to the same
            // element give a set of one, because HashSet.Add ignores the duplicate.
            var resultSet = new HashSet<TElement>(dtoElements.Count);

            foreach (var dtoElement in dtoElements)
            {
                resultSet.Add(_dtoConverter.FromDto(dtoElement));
            }

            return resultSet;
        }

        private readonly IDtoConverter<TElement, TDtoElement> _dtoConverter;
    }
}

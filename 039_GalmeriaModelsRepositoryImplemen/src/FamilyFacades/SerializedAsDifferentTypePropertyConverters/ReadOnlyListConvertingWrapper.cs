/*
 * Presents a read-only list of stored values as a list of converted values without copying. Each
 * index access or enumeration converts elements on the fly through the converter. Count and order
 * follow the wrapped list, so changes to that list show through the wrapper.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Guard;

namespace Galmeria.ModelsRepository.Implementation.FamilyFacades.SerializedAsDifferentTypePropertyConverters
{
    /// <summary>
    /// Представляет список, который обертывает список <see cref="IReadOnlyList{T}"/>
    /// с преобразованием элементов к требуемому типу при обращении к ним.
    /// </summary>
    sealed class ReadOnlyListConvertingWrapper<TOriginal, TConverted> : IReadOnlyList<TConverted>
    {
        private readonly BidirectionalSingleValueConverter<TOriginal, TConverted> _converter;
        private readonly IReadOnlyList<TOriginal> _originalList;

        public ReadOnlyListConvertingWrapper(BidirectionalSingleValueConverter<TOriginal, TConverted> converter, IReadOnlyList<TOriginal> originalList)
        {
            ThrowIf.Argument.IsNull(originalList, nameof(originalList));
            _converter = converter;
            _originalList = originalList;
        }

        /// <summary>
        /// Converts anew on every access, so repeated reads of one index call the converter again.
        /// </summary>
        public TConverted this[int index] => _converter.Convert(_originalList[index]);

        public int Count => _originalList.Count;

        /// <summary>
        /// Select is lazy, so elements are converted one at a time as enumeration reaches them.
        /// </summary>
        public IEnumerator<TConverted> GetEnumerator() => _originalList.Select(_converter.Convert).GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}

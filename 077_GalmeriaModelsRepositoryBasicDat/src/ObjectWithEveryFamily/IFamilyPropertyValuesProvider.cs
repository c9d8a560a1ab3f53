/*
 * Looks up an object's property values in one of two ways. A facade id yields a whole
 * IPropertyValuesProvider, while a family field id yields a single value directly.
 */
namespace Galmeria.ModelsRepository.BasicData.ObjectWithEveryFamily
{
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using Galmeria.ModelsRepository.DataProvider;

    public interface IFamilyPropertyValuesProvider
    {
        #region Properties

        IEnumerable<KeyValuePair<FamilyFacadeId, IPropertyValuesProvider>> PropertyValues { get; }

        #endregion

        /// <summary>
        /// Because of MaybeNullWhen(false), the out value is only usable after a true return.
        /// </summary>
        bool TryGetValues(FamilyFacadeId facadeId, [MaybeNullWhen(false)] out IPropertyValuesProvider valuesProvider);

        bool TryGetValue(FamilyFieldIdentifier familyFieldId, [MaybeNullWhen(false)] out object value);

        bool Contains(FamilyFacadeId facadeId);
    }
}

/*
 * Maps data value field ids to values for one facade. Values may yield null entries, while
 * TryGetValue's out value is annotated non-null whenever it returns true.
 */
namespace Galmeria.ModelsRepository.BasicData.ObjectWithEveryFamily
{
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using Galmeria.ModelsRepository.DataProvider;

    public interface IPropertyValuesProvider
    {
        #region Properties

        IEnumerable<KeyValuePair<DataValueFieldId, object?>> Values { get; }

        #endregion

        bool TryGetValue(DataValueFieldId dataValueFieldId, [MaybeNullWhen(false)] out object value);
    }
}

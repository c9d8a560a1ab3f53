using System.Collections.Generic;

namespace Galmeria.Utils
{
    /// <summary>
    /// Gives the values of a document template's custom fields (document properties) by field name.
    /// </summary>
    public interface ICustomFieldValuesSource
    {
        IDictionary<string, string> GetCustomFieldValues();
    }
}

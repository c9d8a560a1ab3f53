/*
 * Contract yielding category mappings as a string-keyed dictionary of strings.
 */
using System.Collections.Generic;

namespace Galmeria.RbimExchange.Import.CategoriesTools
{
    public interface ICategorySerializer
    {
        Dictionary<string, string> Deserialize();
    }
}

/*
 * Collects field filters in the order added. GetFilterProperties returns the live list, so callers
 * see later additions.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Galmeria.Studio.Forms;

namespace Galmeria.Data
{
    class FilterDataType
    {
        List<DataFieldFilter> _filterProps = new List<DataFieldFilter>();

        internal void Add(DataFieldFilter fp)
        {
            _filterProps.Add(fp);
        }

        internal List<DataFieldFilter> GetFilterProperties()
        {
            return _filterProps;
        }

    }
}

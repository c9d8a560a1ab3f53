/*
 * Container node that holds a DocReport's serialized record items.
 */
using Galmeria.Studio.Reflection;
using Galmeria.Studio.Tree;

namespace Galmeria.Studio.DocCore
{
    [ItemSerializable()]
    public class DocReportDataItem: ItemComposite
    {
        public DocReportDataItem()
        {
            Text = "Данные";
        } 
    }
}

/*
 * Serializable pattern table item for the UGO list that adds nothing to its base.
 */
using Galmeria.Reflection;
using Galmeria.Studio.DocCore;


using Galmeria.Studio.Reflection;

namespace Galmeria.CAE.Report.UgoList
{
    [ItemSerializable]
    public class UgoListPatternTableItem : PatternTableItem
    {
        public UgoListPatternTableItem()
        {
        }
    }
}

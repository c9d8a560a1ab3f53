using Galmeria.Reflection;
using Galmeria.Studio.DocCore;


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

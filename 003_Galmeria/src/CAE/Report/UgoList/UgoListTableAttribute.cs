/*
 * Table attribute that makes UgoListPatternTableItem the pattern item type for its tables.
 */
using Galmeria.Studio.DocCore;


namespace Galmeria.CAE.Report.UgoList
{
    public class UgoListTableAttribute : DocSchemaTableAttribute
    {
        public UgoListTableAttribute()
        {
            PatternTableItemType = typeof(UgoListPatternTableItem);
        }
    }
}

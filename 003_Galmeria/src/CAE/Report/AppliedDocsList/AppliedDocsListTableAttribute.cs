/*
 * Schema table attribute whose constructor makes applied documents list tables use
 * AppliedDocsListPatternTableItem as their pattern item type.
 */
namespace Galmeria.CAE.Report.AppliedDocsList
{
   using Galmeria.Data;
   using Galmeria.Reflection;

   using Galmeria.Studio.DocCore;

	public class AppliedDocsListTableAttribute : DocSchemaTableAttribute
	{
        public AppliedDocsListTableAttribute()
			: base()
		{
            PatternTableItemType = typeof(AppliedDocsListPatternTableItem);
		}
	}
}

/*
 * Declares a serializable pattern table item for the applied documents list that adds nothing to
 * PatternTableItem.
 */
namespace Galmeria.CAE.Report.AppliedDocsList
{
   using Galmeria.Data;
   using Galmeria.Reflection;
   using Galmeria.Studio.Reflection;

   using Galmeria.Studio.DocCore;

   [ItemSerializable]

	public class AppliedDocsListPatternTableItem : PatternTableItem
	{
        public AppliedDocsListPatternTableItem()
			: base()
		{

		}
	}
}

/*
 * Working drawing list report pattern on A4 pages, holding 26 rows on the first page and 28 on
 * each following page.
 */
using Galmeria.Studio.Reflection;
using Galmeria.Reflection;
using Galmeria.Studio.DataBase;
using Galmeria.CAE;
using System.IO;
using Galmeria.Utils;

namespace Galmeria.CAE.Report.WorkingDrawingList
{
	[ItemSerializable]
	public class WorkingDrawingListPatternDocumentItem : CaeWordCadPatternDocumentItem
	{
		public WorkingDrawingListPatternDocumentItem()
		{
			PerStartPage = 26;
			PerNextPage = 28;
			PageFormat = A4_210x297;
		}

		public override string GetDocTemplateFullPath(string fName)
		{
			// Resolves fName next to the config file; a relative ConfigPath "cfg\\list.xml" with
			// "t.dot" gives "<current directory>\\cfg\\t.dot".
			string result = Path.GetFullPath(Path.GetDirectoryName(WorkingDrawingsList.ConfigPath));
			return Path.Combine(result, fName);
		}
	}
}

/*
 * Room explication pattern document that sets its page values and A4 format in the constructor. It
 * resolves template files next to the room explication config file.
 */
using Galmeria.Studio.Reflection;

using System.IO;

namespace Galmeria.CAE.Report.RoomExplication
{
	[ItemSerializable]
	public class RoomExplPatternDocumentItem : CaeWordCadPatternDocumentItem
	{
		public RoomExplPatternDocumentItem()
		{
			PerStartPage = 26;
			PerNextPage = 28;

			PageFormat = A4_210x297;
		}

		public override string GetDocTemplateFullPath(string fName)
		{
			// For example, a config path of cfg/room.xml and a file name t.docx give the full path
			// of cfg joined with t.docx.
			string configFolder = Path.GetDirectoryName(Galmeria.CAE.RoomExplication.ConfigPath);
			string resultFolder = Path.GetFullPath(configFolder);
			return Path.Combine(resultFolder, fName);
		}
	}
}

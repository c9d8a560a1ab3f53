/*
 * Serializable Word/CAD pattern item for the UgoList report. It fixes its page settings in the
 * constructor and resolves templates beside the UgoList settings file.
 */
using System.IO;

using Galmeria.Studio.Reflection;

namespace Galmeria.CAE.Report.UgoList
{
    [ItemSerializable]
    public class UgoListPatternDocumentItem : CaeWordCadPatternDocumentItem
    {
        public UgoListPatternDocumentItem()
		{
			PerStartPage = 26;
			PerNextPage = 28;
            PageFormat = A4_210x297;
		}

        /// <summary>
        /// Combines fName with the full directory of UgoList.ConfigPath, so a relative config path
        /// is resolved against the current directory.
        /// </summary>
        public override string GetDocTemplateFullPath(string fName)
        {
            // таблица УГО располагается относительно пути установки файла настроек УГО.
            string exepath = System.IO.Path.GetFullPath(System.IO.Path.GetDirectoryName(Galmeria.CAE.UgoList.ConfigPath));
            return System.IO.Path.Combine(exepath, fName);
        }

    }

}

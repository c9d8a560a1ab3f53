/*
 * Defines the template item for the applied documents list. It starts with 26 rows on the first
 * page, 28 on later pages and A4 format, and it resolves template names in the configuration
 * file's folder.
 */
using System.IO;
using Galmeria.Studio.Reflection;
using Galmeria.Studio.DocCore;

namespace Galmeria.CAE.Report.AppliedDocsList
{
    /// <summary>
    /// Шаблон для документа 
    /// </summary>
    [ItemSerializable]
    public class AppliedDocsListPatternDocumentItem : CaeWordCadPatternDocumentItem
    {
        /// <summary>Конструктор</summary>
        public AppliedDocsListPatternDocumentItem()
        {
            this.PerStartPage = 26;
            this.PerNextPage = 28;
            this.PageFormat = A4_210x297;
        }

        /// <summary>Получить путь к шаблону</summary>
        /// <param name="fName">Имя файла</param>
        /// <returns>Путь к шаблону</returns>
        public override string GetDocTemplateFullPath(string fName)
        {
            // GetFullPath turns a relative configuration path into an absolute folder path.
            string confFolder = Path.GetFullPath(Path.GetDirectoryName(Galmeria.CAE.AppliedDocsList.ConfigPath));
            return Path.Combine(confFolder, fName);
        }
    }
}

/*
 * Defines an abstract template item that stores template file names for Word and CAD output, plus
 * the CAD page format and rows per page. Properties are serializable and appear in the property
 * editor under numbered categories. Each template property has a Select method that calls
 * PatternDocumentItem.SelectFile, filtered by extension ("dot" for Word, "dwg" for CAD), with the
 * template directory and the current value. Subclasses decide where templates live through
 * GetDocTemplateFullPath. GetDirectory derives the folder from it for every selector.
 */
using System;

using Galmeria.Studio.DocCore;
using Galmeria.Design;
using System.ComponentModel;
using Galmeria.Reflection;
using System.IO;
using Galmeria.Studio.Reflection;

namespace Galmeria.CAE.Report
{
    /// <summary>
    /// Шаблонный объект с чертежным генератором и генератором для Word.
    /// </summary>
    [ItemSerializable]
    public abstract class CaeWordCadPatternDocumentItem : PatternDocumentItem, ICadDwgPattern, IWordPattern
    {
        #region Fields

        /// <summary>
        /// These are the page format strings that PageFormat can hold. A4 is the default.
        /// </summary>
        protected const string A4_210x297 = "ISO_A4_(210.00_x_297.00_MM)";
        protected const string A3_420x297 = "ISO_A3_(420.00_x_297.00_MM)";

        /// <summary>
        /// Получить полный путь из относительного пути файла данных документа и имени файла шаблона
        /// </summary>
        /// <param name="fileName">Имя файла шаблона</param>
        /// <returns>Полный путь к файлу</returns>
        public abstract string GetDocTemplateFullPath(string fileName);

        /// <summary>
        /// Field initializers supply defaults before any constructor runs, and subclass
        /// constructors may set them again.
        /// </summary>
        private string _pageFormat = A4_210x297;
        private int _perStartPage = 26;
        private int _perNextPage = 28;

        #endregion

        /// <summary>Конструктор</summary>
        public CaeWordCadPatternDocumentItem()
        {
            // All four template names start as empty strings rather than null.
            this.WordDocTemplate = String.Empty;
            this.CadDocFirstPage = String.Empty;
            this.CadDocSecondPage = String.Empty;
            this.CadDocBlocks = String.Empty;
        }

        #region CAD шаблон группы

        /// <summary>Шаблон вывода в Word</summary>
        [ItemPropertySerializable]
        [Property(Text = "Шаблон вывода в Word:", Category = "1. Генерация в Word", EditorType = typeof(SelectObjectEditor))]
        public string WordDocTemplate { get; set; }
        public string SelectWordDocTemplate()
        {
            // Lists Word templates (.dot) from the template directory and passes the current
            // value.
            return Studio.DocCore.PatternDocumentItem.SelectFile(GetDirectory(), "dot", this.WordDocTemplate);
        }

        /// <summary>Шаблон первой страницы</summary>
        [Property(Text = "Шаблон первой страницы:", Category = "2. Генерация в CAD", EditorType = typeof(SelectObjectEditor))]
        [ItemPropertySerializable]
        [PropertyOrder(200)]
        public string CadDocFirstPage { get; set; }
        public string SelectCadDocFirstPage()
        {
            // The three CAD selectors differ only in which property value they pass.
            return Studio.DocCore.PatternDocumentItem.SelectFile(GetDirectory(), "dwg", this.CadDocFirstPage);
        }

        /// <summary>Шаблон второй страницы</summary>
        [Property(Text = "Шаблон второй страницы:", Category = "2. Генерация в CAD", EditorType = typeof(SelectObjectEditor))]
        [ItemPropertySerializable]
        [PropertyOrder(201)]
        public string CadDocSecondPage { get; set; }
        public string SelectCadDocSecondPage()
        {
            return Studio.DocCore.PatternDocumentItem.SelectFile(GetDirectory(), "dwg", this.CadDocSecondPage);
        }

        /// <summary>Шаблон блоков</summary>
        [Property(Text = "Шаблон блоков:", Category = "2. Генерация в CAD", EditorType = typeof(SelectObjectEditor))]
        [PropertyOrder(202)]
        [ItemPropertySerializable]
        public string CadDocBlocks { get; set; }
        public string SelectCadDocBlocks()
        {
            return Studio.DocCore.PatternDocumentItem.SelectFile(GetDirectory(), "dwg", this.CadDocBlocks);
        }

        /// <summary>Формат шаблона CAD</summary>
        [PropertyOrder(203)]
        [ItemPropertySerializable]
        [Property(Text = "Формат шаблона", Category = "2. Генерация в CAD")]
        public string PageFormat
        {
            get { return _pageFormat; }
            set { _pageFormat = value; }
        }

        /// <summary>Число строк влезаемых на первой страницы (без учета строк занимаемых блоками)</summary>
        [ItemPropertySerializable]
        [Property(Text = "Число строк на первой странице", Category = "2. Генерация в CAD")]
        [PropertyOrder(204)]
        public int PerStartPage
        {
            // The count excludes rows taken up by blocks. Any int is accepted, including zero or
            // negative values.
            get { return _perStartPage; }
            set { _perStartPage = value; }
        }

        /// <summary>Число строк влезаемых на следущих страницах (без учета строк занимаемых блоками)</summary>
        [Property(Text = "Число строк на следующих страницах", Category = "2. Генерация в CAD")]
        [ItemPropertySerializable]
        [PropertyOrder(205)]
        public int PerNextPage
        {
            get { return _perNextPage; }
            set { _perNextPage = value; }
        }

        private string GetDirectory()
        {
            // Resolves a fixed file name through the subclass and keeps only the directory part.
            // The result is the folder that GetDocTemplateFullPath resolves names into; for the
            // applied documents list, that is the configuration file's folder.
            return System.IO.Path.GetDirectoryName(GetDocTemplateFullPath("xx.xx"));
        }

        #endregion

    }

}

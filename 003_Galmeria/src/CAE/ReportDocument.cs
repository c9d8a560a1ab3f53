/*
 * Abstract base for report documents. It holds a lazily built DocReport, a Config with the
 * template path and stamp fields, and the hosting IDocument. Subclasses supply the schema and
 * config names. Patterns are found through DocSettingsManager, and when loading returns null a
 * default pattern is created for the schema. Stamp properties proxy Config and are shown only
 * while IsStampDataVisible is true. DocumentCode comes from CreateStampData, which may instantiate
 * the type stored in the static ReportStampDataProvider. Static helpers flatten a report into
 * string rows and let the user pick a form template file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Xml.Serialization;
using Galmeria.Reflection;
using Galmeria.Studio.DocCore;
using Galmeria.Studio.Solution;
using Galmeria.Studio.UI.Forms;
using System.Windows.Forms;
using Galmeria.CAE.Report;
using Galmeria.Studio.Tree;

namespace Galmeria.CAE
{
    public abstract class ReportDocument : IObjectItem, IStampDocument, ISetDocument, IPathCategoryNumberProvider
    {
        #region protected

        private DocReport _report;
        /// <summary>
        /// Selects the file filter that SelectTemplate uses.
        /// </summary>
        public enum FileTypeEnum
        {
            /// <summary>
            /// Тип файла *.dot
            /// </summary>
            DOC,

            /// <summary>
            /// Тип файла *.dwg
            /// </summary>
            DWG
        }


        public abstract string GetSchemaName();

        public abstract string GetConfigName();

        /// <summary>
        /// If the active pattern for the config name does not load, a default pattern is built for
        /// this schema, so the result is never null.
        /// </summary>
        public DocPattern GetPattern()
        {
            var patternPath = DocSettingsManager.GetActivePattern(GetConfigName());
            var pattern = DocPattern.Load(patternPath);

            if (pattern == null)
            {
                pattern = new DocPattern();
                pattern.SchemaName = this.GetSchemaName();
                pattern.CreateDefault();
            }
            return pattern;
        }

        /// <summary>
        /// An existing template file in ConfigItem takes precedence. Otherwise the active pattern
        /// path is written back to ConfigItem, so later calls reuse it even if the active pattern
        /// changes. The result can be null or empty, and ConfigItem must not be null.
        /// </summary>
        public string GetPatternString()
        {

            if (!string.IsNullOrEmpty(ConfigItem.TemplateFile) && File.Exists(ConfigItem.TemplateFile))
            {
                return ConfigItem.TemplateFile;
            }

            var patternPath = DocSettingsManager.GetActivePattern(GetConfigName());
            if (!string.IsNullOrEmpty(patternPath))
            {
                ConfigItem.TemplateFile = patternPath;
            }

            return patternPath;
        }



        /// <summary>
        /// The report is built once, with the same fallback as GetPattern, and then cached.
        /// Assigning null makes the next read rebuild it.
        /// </summary>
        public DocReport Report
        {
            get
            {
                if (_report == null)
                {
                    var patternPath = DocSettingsManager.GetActivePattern(GetConfigName());
                    var pattern = DocPattern.Load(patternPath);
                    if (pattern == null)
                    {
                        pattern = new DocPattern();
                        pattern.SchemaName = this.GetSchemaName();
                        pattern.CreateDefault();
                    }
                    _report = new DocReport(pattern);
                }
                return _report;
            }
            set
            {
                _report = value;
            }
        }

        #endregion

        /// <summary>
        /// Raises Changed only when something is subscribed.
        /// </summary>
        public void OnChange()
        {
            if (Changed == null )
                return;
            Changed(this, EventArgs.Empty);
        }

        public event EventHandler Changed;

        /// <summary>
        /// Базовая папка документа; переопределяется в наследниках
        /// </summary>
        public virtual string GetBaseFolder()
        {
            throw new Exception("Not implemented");
        }
        /// <summary>
        /// Reading Report here means an unloaded document is saved with a report built from the
        /// active or default pattern.
        /// </summary>
        internal void Save(string fileName)
        {
            Report.SaveDocument(fileName);
        }

        /// <summary>
        /// Replaces the cached report, so the active pattern is not consulted for this instance.
        /// </summary>
        public void Load(string name)
        {
            _report = DocReport.LoadDocument(name);
        }

        public virtual Config ConfigItem
        {
            get { return _configItem; }
            set { _configItem = value; }
        }
        #region static

        /// <summary>
        /// Starts with a new Config, so the stamp properties can be read before ConfigItem is
        /// assigned.
        /// </summary>
        private Config _configItem = new Config();

        #endregion

         /// <summary>
         /// The column names are the texts of the visible pattern columns, in pattern order, and
         /// each record yields one row. A field missing for a column is skipped rather than padded.
         /// For example, with columns A, B and C and a record lacking B, the row is [A, C].
         /// </summary>
         public static List<List<string>> GetDataFromReport(ReportDocument documentObject)
         {
             var result = new List<List<string>>();

             var headers = documentObject.Report.Pattern.Document.GetChildren<PatternDocumentColumnItem>();
             var colNames = new List<string>();
             foreach (var item in headers)
             {
                 if (item.Visible)
                 {
                     colNames.Add(item.Text);
                 }
             }
             foreach (var docRecord in documentObject.Report.DocRecords)
             {
                 var rowData = new List<string>();

                 foreach (var colName in colNames)
                 {
                     var field = docRecord[colName];
                     if (field != null)
                     {
                         rowData.Add(field.StringValue);
                     }
                 }
                 result.Add(rowData);
             }
             return result;
         }



         [PropertyOrder(300)]
         [DynamicPropertyFilter("IsStampDataVisible","True")]
        [Property(Text = "Наименование документа", Description = "[DOCUMENT_TITLE]", Category = "1. Свойства документа")]
        public string DocumentLabel
        {
            get { return _configItem.DocumentLabel; }
            // The value is always stored. A null or empty value, or a missing Document, stops
            // before the document is marked dirty and renamed. Otherwise the document text becomes
            // the label.
            set
            {
                _configItem.DocumentLabel = value;
                if (string.IsNullOrEmpty(value))
                    return;

                if (Document == null)
                    return;
                Document.SetDirty();

                _configItem.DocumentLabel = value;
                Document.Text = value;
            }
        }

        [Property(Text = "Порядковый номер документа", Category = "1. Свойства документа")]
        [PropertyOrder(301)]
         [DynamicPropertyFilter("IsStampDataVisible", "True")]
        public string DocumentNumber
        {
            get { return _configItem.DocumentNumber; }
            set
            {
                _configItem.DocumentNumber = value;
            }
        }

        /// <summary>
        /// Unlike the other stamp fields, this value lives in an auto property and not in Config.
        /// </summary>
        [Property(Text = "Обозначение документа", Category = "1. Свойства документа")]

        [PropertyOrder(302)]

        [DynamicPropertyFilter("IsStampDataVisible", "True")]
              public string DocumentTitle { get; set; }
              [PropertyOrder(303)]
        [Property(Text = "Номер листа", Description = "[DOCUMENT_PAGE]", Category = "1. Свойства документа")]

        [DynamicPropertyFilter("IsStampDataVisible", "True")]
              public string PageNumber
        {
            get { return _configItem.PageNumber; }
            set
            {
                _configItem.PageNumber = value;
            }
        }

        /// <summary>
        /// Returns an empty string when there is no current project, when the project object is not
        /// a CaeProject, or when no stamp data is created.
        /// </summary>
        [PropertyOrder(304)]
        [Property(Text = "Обозначение (шифр) документа", Description = "[DOCUMENT_NUMBER]", Category = "1. Свойства документа", ReadOnly = true)]

        [DynamicPropertyFilter("IsStampDataVisible", "True")]
              public
            string DocumentCode
        {
            get
            {
                if (CaeApplication.CurProject == null)
                {
                    return string.Empty;
                }

                var project = CaeApplication.CurProject.Object as CaeProject;
                if (project == null)
                {
                    return string.Empty;
                }

                var data = CreateStampData(project);

                if (data == null)
                {
                    return string.Empty;
                }

                return data.DocumentCode;
            }
        }

        /// <summary>
        /// Отображать ли свойства штампа: только если это включено в проекте
        /// и родитель документа не является документом того же типа.
        /// </summary>
        [Property(Visible = false)]
        public bool IsStampDataVisible
        {
            // Requires Document to be set. A parent that is not an IItemObject counts as visible,
            // while a parent with a null Object hides the stamp data.
            get 
            {
                if (!CaeProject.ShowStampPropStat)
                {
                    return false;
                }

                var document = this as ISetDocument;

                var parent = document.Document.Parent as Galmeria.Studio.Solution.IItemObject;
                if (parent == null)
                {
                    return true;
                }

                if (parent.Object == null)
                {
                    return false;
                }

                if (parent.Object.GetType() == this.GetType())
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Each call returns a new instance. A provider type is created by its full name from its
        /// own assembly. If creation yields nothing that is a ReportStampData, the default
        /// ReportStampData is used instead.
        /// </summary>
        public ReportStampData CreateStampData(CaeProject project)
        {
            if (ReportStampDataProvider == null)
            {
                var data = new ReportStampData();
                data.SetDocument(this);
                data.SetProject(project);

                return data;
            }

            var provider = ReportStampDataProvider.Assembly.CreateInstance(ReportStampDataProvider.FullName) as ReportStampData;
            if (provider == null)
            {
                var data = new ReportStampData();
                data.SetDocument(this);
                data.SetProject(project);

                return data;
            }

            provider.SetDocument(this);
            provider.SetProject(project);

            return provider;
        }

        public static Type ReportStampDataProvider { get; set; }

        public override string ToString()
        {
            return "";
        }

        #region ISetDocument

        public IDocument Document { get; set; }

        /// <summary>
        /// Reassigning the label through its setter syncs Document.Text with the stored label and
        /// marks the document dirty when the label is non-empty.
        /// </summary>
        public void SetDocument(IDocument document)
        {
            Document = document;
            if (_configItem != null)
            {
                DocumentLabel = _configItem.DocumentLabel;                
            }
        }
        #endregion


        #region ISetDocument

        /// <summary>
        /// Always true, and the setter ignores its value.
        /// </summary>
        public bool IsAutoLoad
        {
            get { return true; }
            set { }
        }
        #endregion

        /// <summary>
        /// The direct cast throws InvalidCastException when the created object is not a
        /// ReportDocument.
        /// </summary>
        public IDocument CreateChild(IDocumentType type, IDocument document, Config config)
        {
            var docSpec = (IDocument)type.Create();
            docSpec.Create();
            document.Children.Add(docSpec);
            ((ReportDocument)docSpec.Object).ConfigItem = config;
            return docSpec;
        }

        /// <summary>
        /// Поиск в папке шаблона файлов форм (*form*) и выбор одного из них пользователем
        /// </summary>
        public static bool SelectTemplate(string templateDir, FileTypeEnum fileType, out string customTemplatePath)
        {
            // templateDir is treated as a file path, so the search runs in its directory. For
            // example, Templates/pattern.xml searches Templates with the filter *form*.dot or
            // *form*.dwg. The method returns false, with an empty path, when that directory is
            // missing, when no file matches, or when the dialog ends without a selection. The form
            // sees only file names, and the chosen name is joined back to that directory.
            customTemplatePath = string.Empty;            
            string baseDir = Path.GetDirectoryName(templateDir);
            if (baseDir == null)
            {
                return false;
            }

            if (!Directory.Exists(baseDir))
            {
                return false;
            }

            string filter = fileType == FileTypeEnum.DOC ? "*form*.dot" : "*form*.dwg";

            var filesFrom = Directory.GetFiles(baseDir, filter);
            if (filesFrom.Length == 0)
            {
                return false;
            }

            // Запуск окна выбора формы
            using (var selectionForm = new TemplateSelectionForm())
            {
                var paths = new List<string>();
                foreach (var fileFrom in filesFrom)
                {
                    paths.Add(Path.GetFileName(fileFrom));
                }

                selectionForm.SetData(paths, fileType);
                if (selectionForm.ShowDialog() != DialogResult.OK)
                {
                    return false;
                }

                string customTemplateFileName = selectionForm.SelectedFileName;

                if (customTemplateFileName == null)
                {
                    return false;
                }

                customTemplatePath = Path.Combine(baseDir, customTemplateFileName);
            }

            return true;                        
        }

        /// <summary>
        /// 2 while the stamp data is visible, otherwise -1.
        /// </summary>
        public int PathCategoryNumber
        {
            get
            {
                if (IsStampDataVisible)
                {
                    return 2;
                }
                return -1;
            }
        }
    }
    /// <summary>
    /// Persisted settings, with each property stored under the column name in its ColumnInfo.
    /// GetPatternString reads and writes TemplateFile.
    /// </summary>
    public class Config
    {
        [ColumnInfo(Name = "TemplateFile")]
        public string TemplateFile
        {
            get;
            set;
        }

        [ColumnInfo(Name = "DocumentLabel")]
        public string DocumentLabel
        {
            get;
            set;
        }

        [ColumnInfo(Name = "DocumentNumber")]
        public string DocumentNumber
        {
            get;
            set;
        }

        [ColumnInfo(Name = "PageNumber")]
        public string PageNumber
        {
            get;
            set;
        }
    }

}

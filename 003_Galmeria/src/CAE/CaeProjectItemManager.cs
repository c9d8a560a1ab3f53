/*
 * Static helper that finds, opens or creates documents in the current project and returns each
 * document's underlying object. SetParams stores the studio and project in two shared static
 * fields, which every other method reads. It must therefore come before any lookup, and
 * ResetParams clears both fields. Database lookups turn a legacy .mdb file into an .sdf document
 * when the .sdf file does not exist yet. Item lookups move a document found under its old name to
 * the new path. AddDefaultPlan sets the fields, adds one plan to the project and clears the fields
 * again.
 */
using System;
using System.IO;
using Galmeria.Data;
using Galmeria.Studio.Attributes;
using Galmeria.Studio.Core;
using Galmeria.Studio.Solution;
using Galmeria.Studio.Tree;
using Galmeria.Utils;

namespace Galmeria.CAE
{
    /// <summary>
    /// Менеджер CAE
    /// </summary>
    public abstract class CaeProjectItemManager
    {
        #region Поля
        private const string dbName = "База данных.mdb";
        private static IStudio _studio;
        private static IProject _project;
        #endregion

        #region Методы для объекта базы данных
        /// <summary>
        /// Получить объект базы данных
        /// </summary>
        public static object GetProjectDatabaseItem(Type type, string name)
        {
            var path = Path.Combine(CaeProjectItemManager.PrjDir, name);
            var file_name = path + ".sdf";
            var mdbFileName = path + ".mdb";
            // If the project holds the fixed dbName document, that file in the project folder is
            // the .mdb source instead of name plus .mdb.
            var mdbInProject = CaeProjectItemManager._project.Documents[CaeProjectItemManager.dbName];
            if (mdbInProject != null)
            {
                mdbFileName = Path.Combine(CaeProjectItemManager.PrjDir, CaeProjectItemManager.dbName);
            }
            // Conversion runs only when the .sdf file is missing and an .mdb file exists; in every
            // other case OpenDb opens the document or creates an empty one.
            if (!File.Exists(file_name) && File.Exists(mdbFileName))
            {
                return CaeProjectItemManager.ConvertDb(mdbFileName, type, file_name);
            }
            return CaeProjectItemManager.OpenDb(file_name, type);
        }

        private static object ConvertDb(string mdbFile, Type type, string sdfFile)
        {
            string tmpFileName = DataBaseConverter.ConvertMdbToSdf(mdbFile);
            // A null or empty result from the converter means the conversion failed.
            if (string.IsNullOrEmpty(tmpFileName))
            {
                throw new Exception("Невозможно провести конвертирование базы данных.");
            }
            // The caller checked that sdfFile does not exist, so the temporary file can be moved
            // onto that name.
            if (tmpFileName != sdfFile)
            {
                File.Move(tmpFileName, sdfFile);
            }
            // The converted file is wrapped in a new document and added to the project, and the
            // .mdb document is removed, before one final project save keeps both changes.
            var project = _studio.DocTypes[type].Create() as IDocument;
            project.Open(sdfFile);
            project.SaveAs(sdfFile);
            _project.Children.Add(project);
            DeleteMdbFromProject(mdbFile);
            _project.Save();
            return project.Object;
        }

        private static object OpenDb(string fileName, Type type)
        {
            var shortFileName = Path.GetFileName(fileName);
            // The document is looked up by short file name, so a new one is saved directly in the
            // project folder.
            var project = _project.Documents[shortFileName];
            if (project == null)
            {
                project = _studio.DocTypes[type].Create() as IDocument;
                project.Create();
                project.SaveAs(Path.Combine(CaeProjectItemManager.PrjDir, shortFileName));
                _project.Children.Add(project);
            }
            else
            {
                project.Open(project.Path);
            }
            // In both branches the caption is the file name without its extension, so X.sdf shows
            // as X.
            project.Text = Path.GetFileNameWithoutExtension(shortFileName);
            return project.Object;
        }

        private static void DeleteMdbFromProject(string mdbFile)
        {
            // The short name is tried first, then the full path.
            var mdbInProject = _project.Documents[Path.GetFileName(mdbFile)];
            if (mdbInProject == null)
            {
                mdbInProject = _project.Documents[mdbFile];
            }
            if (mdbInProject == null)
            {
                return;
            }
            mdbInProject.Close();
            // The document is removed from its own parent, which may be a subfolder rather than
            // the project root.
            mdbInProject.Parent.Children.Remove(mdbInProject);
        }
        #endregion

        #region Методы для объекта проекта

        public static object GetProjectItem(Type type, string name)
        {
            // An empty folder places a new document in the project root.
            return GetProjectItem(type, name, "");
        }

        /// <summary>
        /// Получить объект проекта
        /// </summary>
        public static object GetProjectItem(Type type, string name, string folder)
        {
            // The caption comes from CaeProjectFileTexts for this name.
            return GetProjectItem(type, name, CaeProjectFileTexts.GetText(name), folder);
        }

        public static object GetProjectItem(Type type, string name, string text, string folder)
        {
            var project = _project.Documents[name];
            if (project == null)
            {
                // A document that is still stored under its old name is saved again under the new
                // path, and the project is saved at once.
                var oldName = CaeFileNameResolver.GetOldName(name);
                project = _project.Documents[oldName];
                if (project != null)
                {
                    project.Open(project.Path);
                    project.SaveAs(CaeProjectItemManager.GetPath(folder, name));
                    _project.Save();
                }
            }
            if (project == null)
            {
                project = _studio.DocTypes[type].Create() as IDocument;
                project.Create();
                project.SaveAs(CaeProjectItemManager.GetPath(folder, name));
                project.Text = text;
                _project.Children.Add(project);
            }
            else
            {
                project.Open(project.Path);
                // An existing document takes its caption from CaeProjectFileTexts, so the text
                // argument applies only to newly created documents.
                project.Text = CaeProjectFileTexts.GetText(name);
            }
            return project.Object;
        }

        /// <summary>
        /// Создать генплан по умолчанию
        /// </summary>
        public static void AddDefaultPlan(IProject project, IStudio studio)
        {
            // When the setting is off, nothing happens and the shared fields stay as they were.
            if (!CaeModule.SystemSettingsService.SystemSettings.IsCreateDefaultPlan)
            {
                return;
            }
            // This overwrites any earlier SetParams values, and afterwards both fields are null.
            SetParams(studio, project);
            AddDefaultPlan();
            ResetParams();
        }

        private static void AddDefaultPlan()
        {
            var type = _studio.DocTypes[typeof(Plan)];
            var plan = type.Create() as IDocument;
            // If the plan document cannot be created or yields no object, the method returns
            // without changing the project.
            if (plan == null)
            {
                return;
            }
            // This static flag is set before Create so the new plan starts with the default scale.
            Plan.IsDefaulScale = true;
            plan.Create();
            if (plan.Object == null)
            {
                return;
            }
            // The file takes a fixed name plus the first extension registered for the plan
            // document type.
            var path = Path.Combine(CaeProjectItemManager.PrjDir, "План1." + type.FileExt[0]);
            plan.SaveAs(path);
            plan.Text = "План1";
            _project.Children.Add(plan);
            _project.Save();
        }

        /// <summary>
        /// Получить путь
        /// </summary>
        private static string GetPath(string folder, string name)
        {
            // With folder Reports and name a.x the path is PrjDir/Reports/a.x; with an empty
            // folder it is PrjDir/a.x.
            return string.IsNullOrEmpty(folder)
                       ? Path.Combine(CaeProjectItemManager.PrjDir, name)
                       : Path.Combine(Path.Combine(CaeProjectItemManager.PrjDir, folder), name);
        }

        /// <summary>
        /// Получить папку проекта
        /// </summary>
        private static string PrjDir
        {
            get
            {
                // This is empty while no project is set.
                return _project == null ? "" : Path.GetDirectoryName(_project.Path);
            }
        }

        #endregion

        /// <summary>
        /// Установить параметры
        /// </summary>
        public static void SetParams(IStudio Studio, IProject project)
        {
            _studio = Studio;
            _project = project;
        }

        /// <summary>
        /// Сбросить параметры
        /// </summary>
        public static void ResetParams()
        {
            _studio = null;
            _project = null;
        }

        public static T GetProjectItem<T>() where T : class
        {
            var type = typeof(T);
            // Attributes inherited from base types count too, and only the first DocumentAttribute
            // is used; without one the method returns null.
            var atts = type.GetCustomAttributes(typeof(DocumentAttribute), true);
            if (atts == null || atts.Length == 0)
            {
                return default(T);
            }
            var name = ((DocumentAttribute)atts[0]).FileName;
            object text = ((DocumentAttribute)atts[0]).Name;
            if (name != null)
            {
                // The attribute's Name is stored as the caption for its FileName, replacing any
                // earlier entry, so CaeProjectFileTexts.GetText returns it later.
                if (CaeProjectFileTexts._dic.ContainsKey(name))
                {
                    CaeProjectFileTexts._dic[name] = Convert.ToString(text);
                }
                else
                {
                    CaeProjectFileTexts._dic.Add(name, Convert.ToString(text));
                }
            }
            // The item is placed in the project root, and the cast gives null if the object is not
            // a T.
            return GetProjectItem(type, name, text == null ? "" : text.ToString(), "") as T;
        }
    }
}

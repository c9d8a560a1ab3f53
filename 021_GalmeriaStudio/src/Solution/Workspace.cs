/*
 * Keeps the studio's workspace: the root tree item that holds open projects, loose documents and
 * two property-view flags, and reads and writes them as a Solution XML file. Projects enter
 * through AddFromFile or AddNew as children, and the Children change handler mirrors them into the
 * project list, refreshes the caption and marks the workspace dirty. Open checks the path length
 * before the base open. Deserialize restores the flags and version info, refuses files from a
 * newer branch, and adds each listed project by its path. Serialize writes the same layout back
 * with project paths relative to the workspace file, and Close saves before CloseNoSave closes
 * every project and empties both lists.
 */
using System;
using System.ComponentModel;
using System.Xml;
using System.IO;
using System.Xml.Serialization;
using System.Windows.Forms;

using GalvaRio;

using Galmeria.Studio.Tree;
using Galmeria.Studio.Core;
using Galmeria.Studio.Attributes;
using Galmeria.Studio.UI;

using BvMessageBoxImage = global::Galmeria.Utils.BvMessageBoxImage;
using BvMessageBoxButton = global::Galmeria.Utils.BvMessageBoxButton;

using Galmeria.Studio.Commands;
using Galmeria.Studio.Utils;
using Galmeria.Studio.Reflection;

namespace Galmeria.Studio.Solution
{
    internal class Workspace : PersistentItem<object>, IWorkspace
    {
        /// <summary>
        /// Both view flags mark the workspace dirty on every set, so a change is written by the
        /// next save; Deserialize writes the fields directly when the file holds a value, which
        /// does not call SetDirty.
        /// </summary>
        bool _showCategorized = true;
        public bool ShowCategorized
        {
            get { return _showCategorized; }
            set
            {
                _showCategorized = value;
                SetDirty();
            }
        }

        bool _showAlphabetical = false;
        public bool ShowAlphabetical
        {
            get { return _showAlphabetical; }
            set
            {
                _showAlphabetical = value;
                SetDirty();
            }
        }


        #region IWorkspace Members

        /// <summary>
        /// Filled only by Items_CollectionChanged as projects join Children, never directly by
        /// AddFromFile or AddNew, and emptied by CloseNoSave.
        /// </summary>
        ProjectList _Projects = new ProjectList();
        IProjects IWorkspace.Projects { get { return _Projects; } }

        /// <summary>
        /// Saved by SaveAll and emptied, without saving, by CloseNoSave.
        /// </summary>
        DocumentList _Documents = new DocumentList();
        IDocuments IWorkspace.Documents { get { return _Documents; } }

        /// <summary>
        /// Opens a project file and adds it as a child. Returns null, with no event, for an empty
        /// path, a missing file, an empty root element, an empty Type attribute or a created object
        /// that is not an IProject. Throws ProjectTypeException when a folder under the file's
        /// directory is not writable or a validation handler rejects the file. ProjectOpened and
        /// then ProjectAdded fire only after the project is in Children.
        /// </summary>
        public IProject AddFromFile(string path)
        {
            if(string.IsNullOrEmpty(path)) return null;
            if(!File.Exists(path)) return null;

            // Checks the file's own directory and, recursively, every subdirectory: a project in
            // C:\Work\Demo with a read-only Demo\Data folder is refused even though the project
            // file itself is writable.
            if (!CheckPermissoinsForSubDirectories(Directory.GetParent(path).FullName))
            {
                throw new ProjectTypeException("Отсутствуют права на запись в директорию или поддиректории проекта.");
            }

            XmlDocument xdoc = new XmlDocument();
            // With no resolver, external DTDs and entities named in the file are not fetched while
            // loading.
            xdoc.XmlResolver = null;
            xdoc.Load(path);
            if (xdoc.DocumentElement == null)
                return null;

            String sType = xdoc.DocumentElement.GetAttribute("Type");
            // The handler runs before the Type attribute is checked, so a file with no Type can
            // still be rejected with an exception instead of a null result.
            if(OnValidateProjectFile != null)
                if(!OnValidateProjectFile(path))
                {
                    throw new ProjectTypeException("Данный тип проекта не поддерживается программным комплексом.");
                }
            
            if(string.IsNullOrEmpty(sType)) return null;

            // The Type attribute's text is the key into the studio's table of project types.
            PrjType type = (PrjType)Core.Studio.Instance.PrjTypes[sType];
            IProject proj = type.Create() as IProject;
            if(proj == null) return null;

            // The project opens its own file before it joins the tree, so an exception here leaves
            // Children and Projects unchanged.
            proj.Open(path);

            // Items_CollectionChanged, subscribed in the constructor, is what puts the project
            // into Projects.
            Children.Add(proj);
            Core.Studio.Instance.Events.ProjectEvents.RaiseProjectOpened(proj);
            Core.Studio.Instance.Events.WorkspaceEvents.RaiseProjectAdded(proj);
            return proj;
        }

        /// <summary>
        /// Depth-first over the directory tree, stopping at the first directory that fails the
        /// write test; on success the whole tree is walked. An exception from
        /// Directory.GetDirectories is not caught here and leaves AddFromFile.
        /// </summary>
        private static bool CheckPermissoinsForSubDirectories(string path)
        {
            if (!HasWritePermissionOnDir(path))
                return false;
            foreach (string dir in Directory.GetDirectories(path))
            {
                if (!CheckPermissoinsForSubDirectories(dir))
                {
                    return false;
                }
            }
            return true;
        }

        private static bool HasWritePermissionOnDir(string path)
        {
            // Probes by really writing a file named tempFile.tmp into the directory, joined with a
            // backslash.
            string tmpFilePath = path + "\\tempFile.tmp";
            try
            {
                // A leftover file of that name is deleted first, since FileMode.CreateNew fails
                // when the file already exists.
                if (File.Exists(tmpFilePath))
                {
                    File.Delete(tmpFilePath);
                }

                using (var fileStream = new System.IO.FileStream(tmpFilePath, FileMode.CreateNew, FileAccess.Write))
                {
                    fileStream.WriteByte(255);
                }

                // True only when the one-byte file was written and then deleted; any exception on
                // the way, such as UnauthorizedAccessException, counts as no write permission.
                if (File.Exists(tmpFilePath))
                {
                    File.Delete(tmpFilePath);
                    return true;
                }

                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Creates a project of the given type, saves it to path and adds it as a child. Returns
        /// null, adding nothing, when the project's Create leaves Object null. The database path
        /// and default flag are assigned after SaveAs, and ProjectCreated fires before
        /// ProjectAdded.
        /// </summary>
        public IProject AddNew(IPrjType type, string path, bool isDefaultDb = true, string dbPath = null)
        {   
            IProject proj = type.Create() as IProject;
            proj.Create();
            if(proj.Object == null)
                return null;

            proj.SaveAs(path);
            Children.Add(proj);
            proj.DataBasePath = dbPath;
            proj.IsDefaultDataBase = isDefaultDb;
            Core.Studio.Instance.Events.ProjectEvents.RaiseProjectCreated(proj);
            Core.Studio.Instance.Events.WorkspaceEvents.RaiseProjectAdded(proj);
            
            return proj;
        }

        /// <summary>
        /// The workspace tree is saved first, then the loose documents; an exception from any save
        /// stops the rest, since nothing here catches it.
        /// </summary>
        public void SaveAll()
        {
            RecursiveSave(this);
            // The files opened beside the projects (File > Open file) are saved too.
            foreach (IDocument document in _Documents)
                document.Save();
        }

        /// <summary>
        /// Pre-order walk: an item is saved before its children, and items that are not IPersistent
        /// are only walked through. With a workspace holding project P and P holding document D,
        /// the order is workspace, P, D.
        /// </summary>
        private void RecursiveSave(IItemObject item)
        {
            IPersistent pers = item as IPersistent;
            if(pers != null)
                pers.Save();

            foreach (IItemObject child in item.Children)
            {
                RecursiveSave(child);
            }
        }
        #endregion

        #region IItemCollection<IProject> Members

        public ProjectList Projects { get { return _Projects; } }

        #endregion

        #region IItemCollection<IDocument> Members

        public DocumentList Documents { get { return _Documents; } }

        #endregion

        /// <summary>
        /// Returns true without showing the form when it reports everything already saved;
        /// otherwise true unless the dialog ends with Cancel.
        /// </summary>
        public bool UserSave()
        {
            try
            {
                using (WorkspaceSaveForm frm = new WorkspaceSaveForm())
                {
                    if (frm.IsSaved)
                        return true;
                    return DialogResult.Cancel != Core.Studio.Instance.MainForm.ShowDialog(frm);
                }
            }
            catch (TypeLoadException)
            {
                // The form's tree is WPF: where WPF is missing (Mono) there is no form to ask with, and nothing is cancelled.
                return true;
            }
        }

        /// <summary>
        /// A path longer than 155 characters shows a warning box and returns false; one of exactly
        /// 155 passes.
        /// </summary>
        public static bool CheckPathLength(string path)
        {
            if (path.Length > 155)
            {
                String message = String.Format("Слишком длинный путь до файла проекта.\n\n{0}\n\nПереместите проект ближе к корню диска.", path);
                GalvaRio.Utils.MessageBox.Show(message, "Ошибка открытия проекта", BvMessageBoxButton.OK, BvMessageBoxImage.Warning);
                return false;
            }
            return true;
        }

        public override void Open(string path)
        {
            // A refused path returns right after the warning, with nothing loaded.
            if (!CheckPathLength(path)) return; 

            try
            {
                base.Open(path);
                // Opened is raised only when the base open left the workspace open, but the
                // explorer is shown and the path added to the recent list either way.
                if (IsOpened)
                {
                    Core.Studio.Instance.Events.WorkspaceEvents.RaiseOpened(this);
                }
                ShowExplorer();
                RecentProjectCommand.AddToHistory(path);
            }
            catch (DirectoryNotFoundException)
            {
                // A missing file or folder only shows a message; unlike the other failures here it
                // does not call CloseNoSave.
                MessageBoxes.FileNotFound(null, path);
            }
            catch (FileNotFoundException)
            {
                MessageBoxes.FileNotFound(null, path);
            }
            catch (ProjectTypeException)
            {
                // Deserialize has shown it already.
                CloseNoSave();
            }
            catch (Exception ex)
            {
                // Any other failure is shown with its own message, and the workspace is then
                // closed without saving.
                GalvaRio.Utils.MessageBox.Show(ex.Message, "Не удалось открыть проект.", BvMessageBoxButton.OK, BvMessageBoxImage.Error);
                CloseNoSave();
            }
        }

        /// <summary>
        /// Starts an empty workspace stamped as created by the running product with branch version
        /// 4; Opened is raised only if the base create left it open.
        /// </summary>
        public override void Create()
        {
            base.Create();

            InitialBranchVersion = 4;
            InitialProductName = AppInfo.appInfo.Name;
            InitialProductVersion = ApplicationInformation.ProductVersion;
            if (IsOpened)
            {
                Core.Studio.Instance.Events.WorkspaceEvents.RaiseOpened(this);
            }
            ShowExplorer();
        }

        /// <summary>
        /// Lets the user save through the dialog, then saves the workspace file and closes every
        /// project through CloseNoSave.
        /// </summary>
        public override void Close()
        {
            UserSave();
            Save();
            CloseNoSave();
        }

        public void CloseNoSave()
        {
            // Closing is raised before the base close and Closed after the lists are emptied, so
            // handlers see the workspace whole, then empty; each project closes (ProjectClosing) in between.
            Core.Studio.Instance.Events.WorkspaceEvents.RaiseClosing(this);
            foreach (IProject project in _Projects)
                project.Close();
            base.Close();
            _Documents.Clear();
            _Projects.Clear();
            Core.Studio.Instance.Events.WorkspaceEvents.RaiseClosed(this);
        }

        /// <summary>
        /// Built once by the static constructor and passed to the base by the instance constructor;
        /// WorkspaceExtension.OnConnect registers it as a project type.
        /// </summary>
        private static PrjType _WorkspaceType;

        public static PrjType WorkspaceType { get { return _WorkspaceType; } }

        public event ValidateProjectDelegate OnValidateProjectFile;

        /// <summary>
        /// The workspace type has no implementing class (a null type) and claims the csw file
        /// extension.
        /// </summary>
        static Workspace()
        {
            ProjectAttribute attr = new ProjectAttribute("Рабочая область", "Основные");
            attr.Description = "Пустая рабочая область";
            attr.FileExt = new string[] { "csw" };
            _WorkspaceType = new PrjType(attr, null);
            _WorkspaceType.Image = Images.Workspace16;
        }

        /// <summary>
        /// Keeps Name equal to the file name without its extension: the path C:\Work\Demo.csw gives
        /// the name Demo.
        /// </summary>
        protected override void SetPath(string path)
        {
            base.SetPath(path);
            Name = System.IO.Path.GetFileNameWithoutExtension(path);
        }

        /// <summary>
        /// Исходное имя продукта, в котором был создан проект
        /// </summary>
        private string InitialProductName { get; set; }

        /// <summary>
        /// Исходный номер продукта, в котором был создан проект
        /// </summary>
        private string InitialProductVersion { get; set; }

        /// <summary>
        /// Исходный номер версии ветки продукта, в котором был создан проект
        /// </summary>
        private int InitialBranchVersion { get; set; }

        /// <summary>
        /// Последнее имя продукта, в котором был сохранен проект
        /// </summary>
        private string LastProductName { get; set; }

        /// <summary>
        /// Последний номер продукта, в котором был сохранен проект
        /// </summary>
        private string LastProductVersion { get; set; }

        /// <summary>
        /// Последний номер версии ветки продукта, в котором был сохранен проект
        /// </summary>
        private int LastBranchVersion { get; set; }
        
        /// <summary>
        /// Writes the running product name and version with branch 4 as the last-saved values, and
        /// the Initial values as loaded or as set by Create; a file read without VersionInfo
        /// therefore writes empty initial names and InitialBranchVersion 0.
        /// </summary>
        private void SerializeVersionInfo(XmlWriter writer)
        {
            writer.WriteStartElement("VersionInfo");
            writer.WriteAttributeString("ProductName", AppInfo.appInfo.Name);
            writer.WriteAttributeString("ProductVersion", ApplicationInformation.ProductVersion);
            writer.WriteAttributeString("BranchVersion", 4.ToString());
            writer.WriteAttributeString("InitialProductName", InitialProductName);
            writer.WriteAttributeString("InitialProductVersion", InitialProductVersion);
            writer.WriteAttributeString("InitialBranchVersion", InitialBranchVersion.ToString());
            writer.WriteEndElement();
        }

        /// <summary>
        /// Replaces the file's contents with a Solution root carrying the name and view flags, then
        /// VersionInfo, one Project element per project and, if Object is set, a Custom element.
        /// </summary>
        protected override void Serialize()
        {
            IStatus st = Core.Studio.Instance.MainForm.Status;
            try
            {
                double work = 0.0;
                st.Progress.Visible = true;
                st.Progress.Value = st.Progress.Min;
                st.Message = "Сохранение " + Path;

                using (StreamWriter sw = new StreamWriter(Path,false))
                {
                    XmlWriter xw = new XmlTextWriter(sw);
                    // Solution root
                    xw.WriteStartDocument();
                    xw.WriteStartElement("Solution");
                    xw.WriteAttributeString("Name", Name);
                    xw.WriteAttributeString("Categorized", ShowCategorized.ToString());
                    xw.WriteAttributeString("Alphabetical", ShowAlphabetical.ToString());
                    SerializeVersionInfo(xw);


                    // Projects -> Projects
                    xw.WriteStartElement("Projects");
                    foreach (IProject proj in Projects)
                    {
                        xw.WriteStartElement("Project");
                        // Stored relative to the workspace file's path; Deserialize resolves it
                        // back against the same path with Utils.IO.GetFullPath.
                        string relativePath = Utils.IO.GetRelatedPath(Path, proj.Path);
                        xw.WriteAttributeString("Path", relativePath);
                        xw.WriteEndElement();
                        work++;
                        // Progress has Projects.Count + 2 steps: one per project, one for Custom
                        // and the final jump to Max. With Min 0, Max 100 and three projects it
                        // goes 20, 40, 60, then 80 after Custom, then 100.
                        st.Progress.Value = st.Progress.Min + (int)((st.Progress.Max - st.Progress.Min) * work / (Projects.Count + 2));
                    }

                    // Custom -> Object
                    if (Object != null)
                    {
                        xw.WriteStartElement("Custom");
                        // The serializer is built for Object's runtime type, so the element holds
                        // whatever concrete object the workspace carries.
                        XmlSerializer xs = new XmlSerializer(Object.GetType());
                        xs.Serialize(xw, Object);
                        xw.WriteEndElement();
                    }
                    work++;
                    st.Progress.Value = st.Progress.Min + (int)((st.Progress.Max - st.Progress.Min) * work / (Projects.Count + 2));

                    xw.WriteEndElement();
                    xw.WriteEndDocument();
                    st.Progress.Value = st.Progress.Max;
                }
            }
            finally
            {
                // Runs even when writing throws, so the status bar is not left showing progress or
                // the message.
                st.Progress.Visible = false;
                st.Message = "";
            }
        }

        /// <summary>
        /// Used when the file has no VersionInfo: both initial names become empty strings and the
        /// initial branch 0.
        /// </summary>
        private void ResetInitialVersionInfo()
        {
            InitialProductName = string.Empty;
            InitialProductVersion = string.Empty;
            InitialBranchVersion = 0;
        }

        /// <summary>
        /// Reads the attributes in order; a missing or non-numeric branch makes Int32.Parse throw,
        /// which is swallowed, so fields read before it keep their new values and the rest their
        /// old ones. With InitialBranchVersion absent, both initial names are set while
        /// InitialBranchVersion and all three Last values stay unchanged.
        /// </summary>
        private void DeserializeVersionInfo(XmlElement versionInfoElement)
        {
            if (versionInfoElement == null)
            {
                ResetInitialVersionInfo();
                return;
            }
            
            try
            {
                InitialProductName    = versionInfoElement.GetAttribute("InitialProductName");
                InitialProductVersion = versionInfoElement.GetAttribute("InitialProductVersion");
                InitialBranchVersion  = Int32.Parse(versionInfoElement.GetAttribute("InitialBranchVersion"));

                LastProductName    = versionInfoElement.GetAttribute("ProductName");
                LastProductVersion = versionInfoElement.GetAttribute("ProductVersion");
                LastBranchVersion  = Int32.Parse(versionInfoElement.GetAttribute("BranchVersion"));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Loads the view flags, the version info, then every listed project. Malformed XML only
        /// shows a message and returns; a ProjectTypeException is shown and rethrown.
        /// </summary>
        protected override void Deserialize()
        {
            IStatus st = Core.Studio.Instance.MainForm.Status;
            try
            {
                double work = 0.0;
                st.Progress.Visible = true;
                st.Progress.Value = st.Progress.Min;
                st.Message = "Загрузка " + Path;

                XmlDocument xdoc = new XmlDocument();
                xdoc.XmlResolver = null;
                xdoc.Load(Path);
                XmlElement solRoot = xdoc.DocumentElement;

                string categorized = solRoot.GetAttribute("Categorized");
                // A missing attribute sets true through the property, which marks the workspace
                // dirty; a present one goes straight into the field, and an unparsable value keeps
                // the current setting and is only traced.
                if (string.IsNullOrEmpty(categorized))
                    ShowCategorized = true;
                else
                {
                    try
                    {
                        _showCategorized = Boolean.Parse(categorized);
                    }
                    catch (Exception ex)
                    {
                        System.Diagnostics.Trace.WriteLine(ex.ToString());
                    }
                }

                string alphabetical = solRoot.GetAttribute("Alphabetical");
                // As with Categorized, a missing value becomes true here, although a new workspace
                // starts with the field false.
                if (string.IsNullOrEmpty(alphabetical))
                    ShowAlphabetical = true;
                else
                {
                    try
                    {
                        _showAlphabetical = Boolean.Parse(alphabetical);
                    }
                    catch (Exception ex)
                    {
                        System.Diagnostics.Trace.WriteLine(ex.ToString());
                    }
                }

                // Errors while finding VersionInfo are swallowed, leaving the version values as
                // they were.
                try
                {
                    var versionInfoElement = solRoot.SelectSingleNode("VersionInfo") as XmlElement;
                    DeserializeVersionInfo(versionInfoElement);
                }
                catch (Exception)
                {
                }

                // Checked before any project loads, so a newer file opens nothing. The catch below
                // passes it on, and Open closes the workspace.
                if (LastBranchVersion > 4)
                {
                    throw new ProjectTypeException("Проект был открыт в более новой версии приложения.");
                }

                XmlNodeList xPrjs = solRoot.SelectNodes("Projects/Project");
                int prjCount = xPrjs.Count;

                // Each path is resolved against the workspace file's path; a project file that no
                // longer exists is skipped without a message, as AddFromFile returns null for it,
                // yet its progress step still counts.
                foreach (XmlElement xPrj in xPrjs)
                {
                string relPath = xPrj.GetAttribute("Path");
                    string fullPath = Utils.IO.GetFullPath(Path, relPath);
                    AddFromFile(fullPath);
                    work++;
                    // With no Project elements the loop body never runs, so prjCount 0 is never
                    // used as a divisor.
                    st.Progress.Value = st.Progress.Min + (int)((st.Progress.Max - st.Progress.Min) * work / prjCount);
                }
                st.Progress.Value = st.Progress.Max;
                Core.Studio.Instance.Bars["Solution Explorer"].Show();
                // No property bar where WPF is missing (Mono), as Studio.Selection allows.
                Core.Studio.Instance.MainForm.Upp?.Select(this);
            }
            catch(XmlException)
            {
                // Not rethrown: Deserialize returns normally, keeping any projects already added
                // before the bad XML.
                GalvaRio.Utils.MessageBox.Show("Файл проекта испорчен.", "Ошибка");
            }
            catch(ProjectTypeException TypeException)
            {
                GalvaRio.Utils.MessageBox.Show(TypeException.Message, "Ошибка открытия проекта", BvMessageBoxButton.OK, BvMessageBoxImage.Warning);
                throw;
            }
            finally
            {
                st.Progress.Visible = false;
                st.Message = "";
            }
        }
        
        private void ShowExplorer()
        {
            Core.Studio.Instance.Bars["Solution Explorer"].Show();
        }
        /// <summary>
        /// Subscribing in the constructor means every child added from the start is mirrored into
        /// Projects.
        /// </summary>
        public Workspace() : base(WorkspaceType) 
        {
            Children.CollectionChanged += Items_CollectionChanged;
        }

        /// <summary>
        /// Keeps Projects in step with Children: Add and Insert append, Remove removes, and Set,
        /// Clear and Move leave Projects as it is. Text is refreshed only for project changes, but
        /// every change, project or not, marks the workspace dirty.
        /// </summary>
        void Items_CollectionChanged(object sender, ItemCollectionChangeEventArgs e)
        {
            if (e.Element is IProject)
            {
                switch (e.Action)
                {
                    case ItemCollectionChangeAction.Add:
                        Projects.Add(e.Element as IProject);
                        break;
                    case ItemCollectionChangeAction.Insert:
                        Projects.Add(e.Element as IProject);
                        break;
                    case ItemCollectionChangeAction.Remove:
                                Projects.Remove(e.Element as IProject);
                        break;
                    case ItemCollectionChangeAction.Set:
                        break;
                    case ItemCollectionChangeAction.Clear:
                        break;
                    case ItemCollectionChangeAction.Move:
                        break;
                }
                UpdateText();
            }
            SetDirty();
        }

        protected override void OnNameChanged()
        {
            base.OnNameChanged();
            UpdateText();
        }
        /// <summary>
        /// The caption carries the name and project count, e.g. 'Demo' and (2 projects) for
        /// workspace Demo holding two projects; rename and project changes refresh it.
        /// </summary>
        private void UpdateText()
        {
            Text = string.Format("Рабочая область: '{0}' ({1} projects)", Name, Projects.Count);
        }
    }

    /// <summary>
    /// Raised for refused files: unwritable project folders, files a validation handler rejects,
    /// and files from a newer branch. Open answers it by closing without saving.
    /// </summary>
    internal class ProjectTypeException : Exception
    {
        internal ProjectTypeException(string msg)
            : base(msg)
        { 
        }
    }
}

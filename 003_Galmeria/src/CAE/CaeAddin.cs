/*
 * Connects the CAE module to the studio host and to the CAD side. When the static platform flag is
 * on, it registers CAD services, subscribes to project and document events, and mirrors the
 * project's drawing documents as CAD papers. On project creation or opening it sets the current
 * project and finds or makes the project's database and report items, with helper dialogs to pick
 * a database file and convert .mdb files to .sdf. At startup it installs each plug-in assembly
 * into CAD and builds report and note schemas over those assemblies. A second class keeps table
 * templates in an XML file under the user data path and serves the table editor form through
 * ITableEditor.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;
using Galmeria.Data;
using Galmeria.Studio;
using Galmeria.Studio.Core;
using Galmeria.Studio.Forms;
using Galmeria.Studio.Solution;


namespace Galmeria.CAE
{
	/// <summary>
	/// Every event handler returns at once when IsCadPlatform is false, and OnConnect, OnStartUp
	/// and OnShutDown stop early. Off the CAD platform, only the studio and database references get
	/// set.
	/// </summary>
	public class CaeAddin : IExtension
  {
    /// <summary>
    /// Static and shared by all instances; handlers read it each time they run, so changing it
    /// later also silences handlers that are already subscribed.
    /// </summary>
    private static bool _isCadPlatform = true;
  
	public static bool IsCadPlatform
     {
            get { return _isCadPlatform; }
            set
                {
                   _isCadPlatform = value;
                 }
     }

	  /// <summary>
	  /// Set in OnConnect before the platform check, so it is available on any platform; null until
	  /// then.
	  /// </summary>
	  static IStudio _Studio = null;
        public static IStudio Studio
        {
            get { return _Studio; }
        }
        public static Assembly _ProjectAssembly = null;
        /// <summary>
        /// Taken from the data add-in in OnStartUp, before the platform check.
        /// </summary>
        static Data.IDataBase _dataBase;
        public static Data.IDataBase DataBase
        {
            get { return _dataBase; }
        }



        /// <summary>
        /// Acts only on a drawing-type document while the CAD project is open. An existing file is
        /// added as an existing paper, opened and its paper data loaded into the document. A path
        /// with no file yet is added as a new paper, opened if the studio holds no object for it,
        /// and its paper data saved.
        /// </summary>
        void ProjectEvents_DocumentAdded(Studio.Solution.IDocument doc)
        {
	        if (!IsCadPlatform) return;

            // DocType.Object is used as a type here, so derived drawing types match too.
            if (typeof(DwgDocument).IsAssignableFrom(doc.DocType.Object))
            {
                if (Galmeria.Acad.ToolwareModule.AcadServices.Project.isProjectOpened())
                {
                    if (File.Exists(doc.Path))
                    {
                        Galmeria.Acad.ToolwareModule.AcadServices.Project.addExistingPaper(doc.Path);
                        doc.Open(doc.Path);
                        DwgDocument DwgDoc = doc.Object as DwgDocument;
                        if (DwgDoc != null)
                            DwgDoc.LoadPaperData();
                    }
                    else
                    {
                        Galmeria.Acad.ToolwareModule.AcadServices.Project.addNewPaper(doc.Path, null);
                        if (doc.Object == null)
                            doc.Open(doc.Path);
                        DwgDocument DwgDoc = doc.Object as DwgDocument;
                        if (DwgDoc == null)
                            return;
                        DwgDoc.SavePaperData();
                    }

                }
            }
        }
        /// <summary>
        /// Unregisters the paper from the CAD project; any exception from the CAD side is
        /// swallowed, so it never reaches the code raising the event.
        /// </summary>
        void ProjectEvents_DocumentRemoving(Studio.Solution.IDocument docItem)
        {
	        if (!IsCadPlatform) return;

            if (typeof(DwgDocument).IsAssignableFrom(docItem.DocType.Object))
             {
                if (Galmeria.Acad.ToolwareModule.AcadServices.Project.isProjectOpened())
                {
                    try
                    {
                        Galmeria.Acad.ToolwareModule.AcadServices.Project.remPaper(docItem.Path);
                    }
                    catch (System.Exception)
                    {
                    }
                }
            }
        }
        /// <summary>
        /// Paper data is loaded only for drawings that have a parent item; a drawing without one is
        /// left as opened.
        /// </summary>
        void DocumentEvents_DocumentOpened(Studio.Solution.IDocument doc)
        {
	        if (!IsCadPlatform) return;
            
            if (doc.Object is DwgDocument)
            {
                DwgDocument dwgDoc = (DwgDocument)doc.Object;                
                if (doc.Parent != null)
                    dwgDoc.LoadPaperData();
            }
        }

        void DocumentEvents_DocumentSaved(Studio.Solution.IDocument doc)
        {
	        if (!IsCadPlatform) return;

			if (doc.Object is DwgDocument)
			{
				DwgDocument dwgDoc = (DwgDocument)doc.Object;	
			}
		}

        /// <summary>
        /// Creating and opening share LoadProjectItems; the isNew flag adds database selection,
        /// copying and the default plan.
        /// </summary>
        void DocumentEvents_ProjectCreated(Studio.Solution.IProject project)
        {
	        if (!IsCadPlatform) return;

            CaeApplication.CurProject = project;
            LoadProjectItems(project, true);
        }

        void DocumentEvents_ProjectOpened(Studio.Solution.IProject project)
        {
	        if (!IsCadPlatform) return;

            CaeApplication.CurProject = project;
            LoadProjectItems(project, false);
        }

        /// <summary>
        /// Имя базы данных проекта
        /// </summary>
        public const string ProjectDataBaseName = "База данных";

        /// <summary>
        /// Fills a CAE project's items from the documents of its folder, making those it lacks: its database and its
        /// reports. A new project first takes the database the user chose (copied into its folder) and gets the
        /// default plan.
        /// </summary>
        static void LoadProjectItems(IProject project, bool isNew)
        {
            CaeProject caeProject = project.Object as CaeProject;
            if (caeProject == null) return;

            // For a new project, SelectRealDbType sets isDefaultDb to true when the stored path is
            // empty or its file is missing; an opened project passes empty strings for both files.
            bool isDefaultDb = project.IsDefaultDataBase;
            string dbFile = isNew ? SelectRealDbType(ref isDefaultDb, project.DataBasePath) : string.Empty;
            // Only a new project with its own database gets a target file: "База данных.sdf" in
            // the folder of the project file.
            string projectDbFile = isNew && !isDefaultDb ? Path.Combine(Path.GetDirectoryName(project.Path), ProjectDataBaseName + ".sdf") : string.Empty;
            DataBaseDocument.CopyDataBase(dbFile, projectDbFile, isDefaultDb);
            // NewDbName and the item manager's parameters are static state set just for the
            // lookups below. The finally block clears both even if a lookup throws, so they never
            // outlive this call.
            DataBaseDocument.NewDbName = projectDbFile;
            CaeProjectItemManager.SetParams(_Studio, project);
            try
            {
                caeProject.DataBase = (DataBaseDocument)CaeProjectItemManager.GetProjectDatabaseItem(caeProject.DataBaseType, ProjectDataBaseName);
                caeProject.Specification = CaeProjectItemManager.GetProjectItem<Specification>();
                caeProject.WorkingDrawingsList = CaeProjectItemManager.GetProjectItem<WorkingDrawingsList>();
                caeProject.AppliedDocsList = CaeProjectItemManager.GetProjectItem<AppliedDocsList>();
            }
            finally
            {
                CaeProjectItemManager.ResetParams();
                DataBaseDocument.NewDbName = string.Empty;
            }
            // The default plan is added only to a new project, after its items are in place.
            if (isNew)
                CaeProjectItemManager.AddDefaultPlan(project, _Studio);
        }

        void DocumentEvents_ProjectClosing(Studio.Solution.IProject project)
        {
	        if (!IsCadPlatform) return;

            CaeApplication.CurProject = null;
        }


        #region IExtension Members

        /// <summary>
        /// On the CAD platform, this points the program installation directory at the CAD user data
        /// path and takes over the opening of .dwg files. It also registers the CAD services and
        /// UGO types as studio services and puts the unit test box folder under the user data path.
        /// </summary>
        public void OnConnect(Studio.Core.IStudio studio)
        {
            _Studio = studio;
            CaeApplication.Studio = studio;
            if (!IsCadPlatform) return;

	        _Studio.Directories.ProgramInstallation = Galmeria.Acad.ToolwareModule.AcadServices.GlobVars.UserDataPath;
       
			_Studio.Events.DocumentEvents.AnyFileDocumentOpening += new Studio.Core.Events.AnyFileDocumentHandler(DocumentEvents_AnyFileDocumentOpening);

			Studio.AddService(typeof(Galmeria.Acad.IAcadServices), Galmeria.Acad.ToolwareModule.AcadServices);
			Studio.AddService(typeof(Galmeria.Acad.IUgoTypes), Galmeria.Acad.ToolwareModule.UgoTypes);

			GalvaRio.Utils.UnitTest.DefaultTestBoxPath = Path.Combine(Galmeria.Acad.ToolwareModule.AcadServices.GlobVars.UserDataPath, "UnitTestBox");
        }

		/// <summary>
		/// Cancels the studio's own opening for any path ending in ".dwg" and hands the file to the
		/// CAD side instead; other files open normally.
		/// </summary>
		void DocumentEvents_AnyFileDocumentOpening(IDocument doc, CancelEventArgs args)
		{
			if (!IsCadPlatform) return;

			if (!doc.Path.EndsWith(".dwg"))
				return;

			args.Cancel = true;
			Galmeria.Acad.ToolwareModule.AcadServices.Documents.openAcadDrawing(doc.Path);
		}

        /// <summary>
        /// After the platform check, the CAD project is opened with no arguments. The add-in's
        /// handlers are then subscribed, followed by the CAD side's project handlers;
        /// ProjectCreated reuses the CAD side's opened handler.
        /// </summary>
        public void OnStartUp(Studio.Core.IStudio studio)
        {
	        _dataBase = Data.AddIn.DataBase;
	        if (!IsCadPlatform) return;
			
			Galmeria.Acad.ToolwareModule.AcadServices.Project.openProject(new string[] { });

			Studio.Events.ProjectEvents.DocumentAdded += new Studio.Core.Events.DocumentHandler(ProjectEvents_DocumentAdded);
            Studio.Events.ProjectEvents.DocumentRemoving += new Studio.Core.Events.DocumentHandler(ProjectEvents_DocumentRemoving);
            Studio.Events.DocumentEvents.DocumentOpened += new Studio.Core.Events.DocumentHandler(DocumentEvents_DocumentOpened);
			Studio.Events.DocumentEvents.DocumentSaved += new Studio.Core.Events.DocumentHandler(DocumentEvents_DocumentSaved);
			Studio.Events.ProjectEvents.ProjectCreated += new Studio.Core.Events.ProjectHandler(DocumentEvents_ProjectCreated);
            Studio.Events.ProjectEvents.ProjectOpened += new Studio.Core.Events.ProjectHandler(DocumentEvents_ProjectOpened);
            Studio.Events.ProjectEvents.ProjectClosing += new Studio.Core.Events.ProjectHandler(DocumentEvents_ProjectClosing);
			
            Studio.Events.ProjectEvents.ProjectCreated += new Studio.Core.Events.ProjectHandler(Galmeria.Acad.AcadNet.ProjectEvents_ProjectOpened);
            Studio.Events.ProjectEvents.ProjectOpened += new Studio.Core.Events.ProjectHandler(Galmeria.Acad.AcadNet.ProjectEvents_ProjectOpened);
            Studio.Events.ProjectEvents.ProjectClosing += new Studio.Core.Events.ProjectHandler(Galmeria.Acad.AcadNet.ProjectEvents_ProjectClosing);
			
            //установка сборок в Acad Ugo
			var assemblies = new List<Assembly>();
			// Each plug-in assembly is both installed in CAD and collected, so the schema builders
			// below see exactly the plug-ins loaded at this point.
			foreach (Galmeria.Studio.Core.IPlugIn plugin in Studio.PlugIns.PlugIns)
			{
				Galmeria.Acad.ToolwareModule.AcadAssemblyInstaller.InstallAssembly(plugin.Assembly);
				assemblies.Add(plugin.Assembly);
			}

			// The report documents' and the notes' schemas, built once over the plug-ins' data assemblies.
			CaeModule.ReportInitializer.InitWorkingDrawingList();
			CaeModule.ReportInitializer.InitAppliedDocsList();
			Specification.CreateSchema(assemblies, typeof(SpecTableRootAttribute));
			RoomExplication.CreateSchema(assemblies);
			UgoList.CreateSchema(assemblies);
			CaeModule.NoteService.InstallNotes(assemblies, null);
			
			Galmeria.Acad.ToolwareModule.UgoFileService.Load(); // загрузка блоков из файла
			Galmeria.Acad.ToolwareModule.UgoBase.ReloadUgoBase(); // загрузка блоков из файлов плагинов

            CaeModule.UserExperienceServiceSessionStarterService.HookEvents();
            Galmeria.Studio.Utils.PerfomanceMeasurement.DoPerfomanceRecord("CaeAddIn: OnStartUp", 0);
			}

        /// <summary>
        /// A CAD project that is open is saved and then closed; with none open, nothing happens.
        /// </summary>
        public void OnShutDown(Studio.Core.IStudio studio)
        {
	        if (!IsCadPlatform) return;

	        if (Galmeria.Acad.ToolwareModule.AcadServices.Project.isProjectOpened())
	        {
		        Galmeria.Acad.ToolwareModule.AcadServices.Project.saveProject();
		        Galmeria.Acad.ToolwareModule.AcadServices.Project.closeProject();
	        }

	      	
        }

        public void OnAddInsUpdate(IStudio studio, IPlugIn addin)
        {
            
        }
		
		public void OnDisconnect(IStudio studio)
        {
            
        }

        #endregion
        // диалоги создания и подключения БД
        public static string SelectDbType(ref bool isDefaultDb)
        {
            // Returns an empty string when either dialog is cancelled. Picking an existing file
            // sets isDefaultDb to false. A non-default .mdb file, in any letter case, is then
            // swapped for the .sdf of the same name beside it, which is made by conversion only if
            // it does not exist yet; for example, plan.mdb yields plan.sdf.
            string sDbFile = string.Empty;
            using (TypeOfCreatingDbDialog typeOfCreatingDb = new TypeOfCreatingDbDialog())
            {
								
				
                if (typeOfCreatingDb.ShowDialog()== DialogResult.OK)
                {
                    sDbFile = SelectDataBaseFile(ref isDefaultDb);
                    
					//конвертация устаревших форматов в новый	
			
					if (!isDefaultDb && Path.GetExtension(sDbFile).ToLower()==".mdb")
					{
						string newDbName=Path.ChangeExtension(sDbFile,"sdf");
						if (File.Exists(newDbName))
						{
							sDbFile=newDbName;
						}
						else
						{
							sDbFile = DataBaseConverter.ConvertMdbToSdf(sDbFile);
						}
						 
					}
					
                }
            }
            return sDbFile;
        }
        
        /// <summary>
        /// This is the version of SelectDbType without dialogs. An empty or missing path forces the
        /// default database and returns empty. Otherwise the path comes back unchanged, unless
        /// isDefaultDb is false and it ends in .mdb; then the sibling .sdf is returned, converted
        /// first if absent.
        /// </summary>
        public static string SelectRealDbType(ref bool isDefaultDb, string dbPath)
        {
            if (string.IsNullOrEmpty(dbPath) || !File.Exists(dbPath))
            {
                isDefaultDb = true;
                return string.Empty;
            }
            
            string sDbFile = dbPath;
            //конвертация устаревших форматов в новый	
			
            if (!isDefaultDb && Path.GetExtension(dbPath).ToLower()==".mdb")
            {
                string newDbName=Path.ChangeExtension(dbPath,"sdf");
                if (File.Exists(newDbName))
                {
                    sDbFile=newDbName;
                }
                else
                {
                    sDbFile = DataBaseConverter.ConvertMdbToSdf(dbPath);
                }
                 
            }
            return sDbFile;
        }

        // формирование пути к БД
        public static string SelectDataBaseFile(ref bool isDefaultDb)
        {
            // Returns empty on cancel. isDefaultDb is cleared only when the chosen file exists;
            // otherwise the caller's value stays.
            string str = string.Empty;
            OpenFileDialog dialogOpen = new OpenFileDialog();
            dialogOpen.Filter = "Файлы баз данных (*.mdb;*.sdf)|*.mdb;*.sdf";
            if (dialogOpen.ShowDialog() == DialogResult.OK)
            {
                str = dialogOpen.FileName;
                if (File.Exists(str))
                {
                    isDefaultDb = false;
                }
            }
            return str;
        }
    
	}     
    

    /// <summary>
    /// Holds the table templates behind the CAD table editor. _tables is created in initialize(),
    /// which has to run before any other member. The ITableEditor members work on the list and on
    /// the selected template and row, which the editor form sets.
    /// </summary>
    public class CaeTableEditorService : ModuleBase.CwComponent, ITableEditor
    {
        [Platform.ModuleBase.NotCheckedFieldOrPropCwComponent]
        private List<AcadTableData> _tables;
        [Platform.ModuleBase.NotCheckedFieldOrPropCwComponent]
        private AcadTableData _selectedTable;
        [Platform.ModuleBase.NotCheckedFieldOrPropCwComponent]
        private int _selectedRow;

        //полный путь до файла с сохранёнными таблицами
        public string FilePath
        {
            // Despite the .dat extension, the file holds the XML written by SaveTablesToXml.
            get { return Path.Combine(Galmeria.Acad.ToolwareModule.AcadServices.GlobVars.UserDataPath, "tables.dat"); }
        }

        public override int initialize()
        {
            _tables = new List<AcadTableData>();
            return base.initialize();
        }

        /// <summary>
        /// The list is reloaded from the file each time. While the form is shown it edits the list
        /// through the ITableEditor members; after the form closes, the chosen command runs and the
        /// whole list is written back. If reading an existing file throws, the exception leaves
        /// before the save, so the file is not overwritten.
        /// </summary>
        public void ShowTablesEditor()
        {
            using (CaeTablesEditorForm editorForm = new CaeTablesEditorForm())
            {
                editorForm.SetWizard(this);
                _tables.Clear();
                LoadTablesFromXml();
                editorForm.FormResult = CaeTablesEditorForm.TableEditorResEnum.NONE;
                editorForm.UpdateView();
                editorForm.ShowDialog();
                ProcessCommand(editorForm.FormResult);
            }
            SaveTablesToXml();
        }

        /// <summary>
        /// Anything that is not a text table is ignored. The table is saved after the edit dialog
        /// closes, whatever the dialog returned.
        /// </summary>
        public void EditTable(Galmeria.Acad.GlobalId id)
        {
            Galmeria.Acad.AcadTextTable textTable = Galmeria.Acad.AcadNet.NewNet().OpenObject(id) as Galmeria.Acad.AcadTextTable;
            if (textTable == null)
                return;

            using (CaeTableEditForm editForm = new CaeTableEditForm())
            {
                editForm.SetTableData(textTable.TableData, textTable);
                editForm.ShowDialog();
            }
            textTable.Save();
        }

        /// <summary>
        /// Only CREATE_TABLE_ON_PlAN leads to an action; every other result, including the NONE set
        /// before the dialog, does nothing.
        /// </summary>
        private void ProcessCommand(CaeTablesEditorForm.TableEditorResEnum result)
        {
            switch (result)
            {
                case CaeTablesEditorForm.TableEditorResEnum.CREATE_TABLE_ON_PlAN:
                    CreateTable();
                    break;
            }
        }

        /// <summary>
        /// Gives the drawing table new column objects with each template column's name, width and
        /// alignment, plus the template's text size and line heights. Nothing happens when no
        /// template is selected.
        /// </summary>
        private void CreateTable()
        {
            if (_selectedTable == null)
                return;

            Galmeria.Acad.AcadTextTable textTable = new Galmeria.Acad.AcadTextTable();
            foreach (AcadTableColumn column in _selectedTable.Columns)
            {
                textTable.TableData.Columns.Add(new AcadTableColumn(column.Name, column.Width, column.Aligment));
            }
            textTable.TableData.TextSize = _selectedTable.TextSize;
            textTable.TableData.ContentLineHeight = _selectedTable.ContentLineHeight;
            textTable.TableData.HeaderLineHeight = _selectedTable.HeaderLineHeight;
            textTable.CreateTable();
        }

        /// <summary>
        /// A missing file leaves the list empty; errors reading an existing file reach the caller. DTD
        /// processing and external resolving are turned off for the XML read.
        /// </summary>
        private void LoadTablesFromXml()
        {
            try
            {
                using (FileStream stream = new FileStream(FilePath, FileMode.Open))
                {
                    XmlReaderSettings settings = new XmlReaderSettings();
                    settings.DtdProcessing = DtdProcessing.Prohibit;
                    settings.XmlResolver = null;
                    using (XmlReader reader = XmlReader.Create(stream, settings))
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(List<AcadTableData>));
                        List<AcadTableData> tables = serializer.Deserialize(reader) as List<AcadTableData>;
                        // A null result keeps the list the caller has just cleared.
                        if (tables != null)
                            _tables = tables;
                    }
                    stream.Close();
                }
            }
            catch (Exception)
            {
                if (File.Exists(FilePath))
                    throw;
            }
        }

        private void SaveTablesToXml()
        {
            // FileMode.Create replaces any existing file, so the file holds exactly the current
            // list.
            using (FileStream stream = new FileStream(FilePath, FileMode.Create))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(List<AcadTableData>));
                serializer.Serialize(stream, _tables);
                stream.Close();
            }
        }

        /// <summary>
        /// Shows a property form over a new template. It warns and returns null when the name is
        /// empty or exactly equals an existing template's name (case-sensitive). An accepted table
        /// is returned but not added to the list here.
        /// </summary>
        AcadTableData ITableEditor.CreateNewTable()
        {
            AcadTableData table = new AcadTableData();
            UppForm propertiesForm = new UppForm();
            propertiesForm.SelectObject(table);
            propertiesForm.ShowDialog();
            if (string.IsNullOrEmpty(table.Name))
            {
                GalvaRio.Utils.MessageBox.Show("Имя таблицы задано не верно", "Ошибка в имени таблицы", Galmeria.Utils.BvMessageBoxButton.OK, Galmeria.Utils.BvMessageBoxImage.Warning);
                return null;
            }

            foreach (AcadTableData existingTable in _tables)
            {
                if (table.Name == existingTable.Name)
                {
                    GalvaRio.Utils.MessageBox.Show("Таблица с таким именем уже существует!", "Ошибка в имени таблицы", Galmeria.Utils.BvMessageBoxButton.OK, Galmeria.Utils.BvMessageBoxImage.Warning);
                    return null;
                }
            }
            return table;
        }

        /// <summary>
        /// After removing the selected template, the first remaining one becomes selected, if there
        /// is one.
        /// </summary>
        void ITableEditor.DeleteTable()
        {
            if (_selectedTable != null)
                _tables.Remove(_selectedTable);

            if (_tables.Count != 0)
                _selectedTable = _tables[0];
        }

        AcadTableData ITableEditor.SelectedTable
        {
            get { return _selectedTable; }
            set { _selectedTable = value; }
        }

        List<AcadTableData> ITableEditor.TableList
        {
            get { return _tables; }
        }

        /// <summary>
        /// Rows in this editor are the selected template's columns: a new column is edited in a
        /// property form and then appended.
        /// </summary>
        void ITableEditor.AddRow()
        {
            if (_selectedTable != null)
            {
                AcadTableColumn column = new AcadTableColumn();
                UppForm propertiesForm = new UppForm();
                propertiesForm.SelectObject(column);
                propertiesForm.ShowDialog();
                _selectedTable.Columns.Add(column);
            }
        }

        /// <summary>
        /// Removes a column only when the selected row lies within 0 to Count-1 of the selected
        /// template.
        /// </summary>
        void ITableEditor.DeleteRow()
        {
            if (_selectedRow < 0)
                return;
            if (_selectedTable == null || _selectedRow >= _selectedTable.Columns.Count)
                return;

            _selectedTable.Columns.RemoveAt(_selectedRow);
        }

        /// <summary>
        /// Builds a new column list from the columns before the selected row, then the new column,
        /// then the rest, and assigns it to the template. For example, columns A, B, C with
        /// selected row 1 give A, new, B, C.
        /// </summary>
        void ITableEditor.InsertRow()
        {
            if (_selectedRow < 0)
                return;
            if (_selectedTable == null)
                return;

            List<AcadTableColumn> columns = new List<AcadTableColumn>();
            for (int i = 0; i < _selectedRow; i++)
            {
                columns.Add(_selectedTable.Columns[i]);
            }

            AcadTableColumn newColumn = new AcadTableColumn();
            UppForm propertiesForm = new UppForm();
            propertiesForm.SelectObject(newColumn);
            propertiesForm.ShowDialog();
            columns.Add(newColumn);

            for (int i = _selectedRow; i < _selectedTable.Columns.Count; i++)
            {
                columns.Add(_selectedTable.Columns[i]);
            }
            _selectedTable.Columns = columns;
        }

        /// <summary>
        /// A negative value blocks both deleting and inserting.
        /// </summary>
        int ITableEditor.SelectedRow
        {
            get { return _selectedRow; }
            set { _selectedRow = value; }
        }
	}
}

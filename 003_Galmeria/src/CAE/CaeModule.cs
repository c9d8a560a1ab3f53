/*
 * Keeps one shared instance of each CAE service in a static field and hands it out through a
 * static read-only property, so every caller asking for a service gets the same object. The fields
 * are filled by their initializers when the type is first initialized, not by createModule.
 * createModule, the override of the base module's startup step, does three things before returning
 * the base result: it points the database manager at a Data folder under the user data path, sets
 * where the note settings file lives, and installs the table generator used for Excel output.
 */
using System.IO;
using System.Windows.Forms;
using Galmeria.Acad.Properties;
using static Galmeria.Acad.ToolwareModule;
using Galmeria.CAE.MarkService;
using Galmeria.CAE.Module;
using Galmeria.CAE.StampInfo;
using Galmeria.Data;
using Galmeria.DocumentReport;
using Galmeria.ModuleBase;
using Galmeria.Utils;
using OpenFileDialog = System.Windows.Forms.OpenFileDialog;
using Galmeria.Acad;

namespace Galmeria.CAE
{
    public class CaeModule : CwModule
    {
        #region Private

        /// <summary>
        /// All these initializers run together, in the order written, when the type is initialized.
        /// If any constructor throws, type initialization fails and every later use of CaeModule's
        /// static members throws TypeInitializationException.
        /// </summary>
        private static MasterDeviceConnecting _deviceConnecting = new MasterDeviceConnecting();
        private static CaeObjectHighlightService _highlightService = new CaeObjectHighlightService();
        private static CaeNetViewService _viewNetService = new CaeNetViewService();
        /// <summary>
        /// A single Windows Forms PropertyGrid control shared through PropGrid, so anything that
        /// shows it works with this one instance.
        /// </summary>
        private static PropertyGrid _propGrid = new PropertyGrid();
        private static CaeLiftingPipeLinker _liftingPipeLinker = new CaeLiftingPipeLinker();
        private static CaeCheckService _checkService = new CaeCheckService();
        private static CaeTableEditorService _tableEditor = new CaeTableEditorService();
        private static CaeModuleCommands _caeCommands = new CaeModuleCommands();
        private static StructureComposeService _structureComposeService = new StructureComposeService();
        private static Settings.SettingsService _settingsService = new Settings.SettingsService();
        private static NoteService _noteService = new NoteService();
        private static NoteConverterService _noteConverterService = new NoteConverterService();
        private static AutoRunTestService _autoRunTestService = new AutoRunTestService();
        private static CaeContourService _contourService = new CaeContourService();
        private static CaeMarkableService _markableService = new CaeMarkableService();
        private static CaeServiceSettingsManager _serviceSettingsManager = new CaeServiceSettingsManager();
        private static UpdatesService _updateService = new UpdatesService();
        private static UserExperienceServiceSessionStarterService _userExperienceServiceSessionStarterService = new UserExperienceServiceSessionStarterService();
        private static ElSystemSettings _systemSettingsService = new ElSystemSettings();
        private static CaeUtilityService _utilityService = new CaeUtilityService();
        private static CaeSelectionPropPageService _selectionPropPageService = new CaeSelectionPropPageService();
        private static CaeHeightManager _heightManager = new CaeHeightManager();
        private static CaeStampInfoService _stampInfoService = new CaeStampInfoService();
        private static CaeDocumentGenerator _documentGenerator = new CaeDocumentGenerator();
        private static CaeCollAttachProvider _collProvider = new CaeCollAttachProvider();
        private static CaeTableViewService _caeTableViewService = new CaeTableViewService();
        private static CaeDocDataProvider _docDataProvider = new CaeDocDataProvider();
        private static CaeReportInitializer _reportInitializer = new CaeReportInitializer();
        private static GeneralEventReactor _generalEventReactor = new GeneralEventReactor();
        #endregion

        /// <summary>
        /// Sets up paths and the Excel generator, then returns whatever the base createModule
        /// returns.
        /// </summary>
        protected override int createModule()
        {
            // Both the database folder and the note settings file are resolved from this user data
            // path.
            var toolwarePath = Acad.ToolwareModule.AcadServices.GlobVars.UserDataPath;
            // For a user data path P this gives P\Data, the folder handed to the database manager.
            var dataBasePath = Path.Combine(toolwarePath, "Data");

            // Goes through the DataBaseManagerSrv property, so it configures the manager held by
            // DbModule, not an object owned by this class.
            DataBaseManagerSrv.LoadDbDirDestanation(dataBasePath);
            // The note patterns' settings file sits in the same per-user data folder.
            NoteService.ConfigPath = Path.Combine(toolwarePath, NoteService.Notes + ".config");
            // Replaces whatever generator Data.AddIn.ExcelGenerator held with a new
            // CaeTableGenerator.
            Data.AddIn.ExcelGenerator = new CaeTableGenerator();
            // The setup steps above run before base.createModule, so their values are already in
            // place when it runs, and its result is returned as is.
            return base.createModule();
        }

        #region Public Properties

        public static MasterDeviceConnecting DeviceConnecting
        {
            get { return _deviceConnecting; }
        }

        public static CaeObjectHighlightService HighlightService
        {
            get { return _highlightService; }
        }

        public static CaeNetViewService ViewNetService
        {
            get { return _viewNetService; }
        }

        public static PropertyGrid PropGrid
        {
            get { return _propGrid; }
        }

        /// <summary>
        /// Exposes the CaeLiftingPipeLinker field under the name LiftingPostLinker.
        /// </summary>
        public static CaeLiftingPipeLinker LiftingPostLinker
        {
            get { return _liftingPipeLinker; }
        }

        public static CaeCheckService CheckService
        {
            get { return _checkService; }
        }

        public static CaeTableEditorService TableEditor
        {
            get { return _tableEditor; }
        }

        public static CaeModuleCommands CaeCommands
        {
            get { return _caeCommands; }
        }

        public static StructureComposeService StructureComposeService
        {
            get { return _structureComposeService; }
        }

        public static Settings.SettingsService SettingsService
        {
            get { return _settingsService; }
        }

        public static NoteService NoteService
        {
            get { return _noteService; }
        }

        public static NoteConverterService NoteConverterService
        {
            get { return _noteConverterService; }
        }

        public static AutoRunTestService AutoRunTestService
        {
            get { return _autoRunTestService; }
        }

        public static CaeContourService ContourService
        {
            get { return _contourService; }
        }

        public static CaeMarkableService MarkableService
        {
            get { return _markableService; }
        }

        public static CaeServiceSettingsManager ServiceSettingsManager
        {
            get { return _serviceSettingsManager; }
        }

        public static UpdatesService UpdateService
        {
            get { return _updateService; }
        }

        public static UserExperienceServiceSessionStarterService UserExperienceServiceSessionStarterService
        {
            get { return _userExperienceServiceSessionStarterService; }
        }

        public static ElSystemSettings SystemSettingsService
        {
            get { return _systemSettingsService; }
        }

        public static CaeUtilityService UtilityService
        {
            get { return _utilityService; }
        }

        /// <summary>
        /// Unlike the other properties, this one has no field of its own. Each read forwards to
        /// DbModule.DataBaseManagerSrv, so it returns whatever DbModule holds at that moment.
        /// </summary>
        public static DataBaseManager DataBaseManagerSrv
        {
            get { return DbModule.DataBaseManagerSrv; }
        }

        public static CaeSelectionPropPageService SelectionPropPageService
        {
            get { return _selectionPropPageService; }
        }

        public static CaeHeightManager HeightManager
        {
            get { return _heightManager; }
        }

        public static CaeStampInfoService StampInfoService
        {
            get { return _stampInfoService; }
        }

        /// <summary>
        /// Callers see the CaeDocumentGenerator only through the IDocumentGenerator interface, so
        /// they can use just that interface's members.
        /// </summary>
        public static IDocumentGenerator DocumentGenerator
        {
            get { return _documentGenerator; }
        }

        public static CaeCollAttachProvider ObjectCollProvider
        {
            get { return _collProvider; }
        }

        public static CaeTableViewService TableViewService
        {
            get { return _caeTableViewService; }
        }

        public static CaeDocDataProvider DocDataProvider
        {
            get { return _docDataProvider; }
        }

        public static CaeReportInitializer ReportInitializer
        {
            get { return _reportInitializer; }
        }

        /// <summary>
        /// These are auto-properties with private setters, initialized once with the type. Only
        /// code inside CaeModule could replace them, and this class never does.
        /// </summary>
        public static ShowPropertyPageService ShowPropertyPageService { get; private set; } = new ShowPropertyPageService();
        public static CadShowOnPlanService ShowOnPlanService { get; private set; } = new CadShowOnPlanService();

        public static GeneralEventReactor GeneralEventReactor
        {
            get { return _generalEventReactor; }
        }
        #endregion
    }
}

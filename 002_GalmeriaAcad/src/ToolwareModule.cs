/*
 * Module entry point that holds one static instance of each component and service and exposes them
 * through static getters, so other code reaches them through ToolwareModule. Every field except
 * the CAD services is created by a static initializer when the type is initialized. The CAD
 * services object is obtained only in createModule, by finding or loading a core assembly and
 * invoking a static factory method through reflection. Until then the AcadServices getter throws,
 * so anything that goes through it is unusable. createModule also hands several of those services
 * to static members of other types.
 */
using System;
using System.Linq;
using System.Windows;
using System.Reflection;
using System.Windows.Forms;
using Galmeria.Kit;
using Galmeria.ModuleBase;
using Galmeria.Studio.Utils;

namespace Galmeria.Acad
{
    /// <summary>
    /// Модуль Toolware
    /// </summary>
    public class ToolwareModule : CwModule
    {
        #region Variables
        /// <summary>
        /// Static fields are shared by every module instance; each object is created once, at type
        /// initialization, and its getter returns that same object on every call.
        /// </summary>
        static LogComponent _testCmp = new LogComponent();
        static UgoTypesComponent _ugoTypes = new UgoTypesComponent();
        static UgoDataBankComponent _dataBank = new UgoDataBankComponent();
        static DatabaseProxyComponent _databaseProxy = new DatabaseProxyComponent();
        static WoCreatorComponent _objCreator = new WoCreatorComponent();
        static UgoBaseComponent _ugoBase = new UgoBaseComponent();
        static AcadWraperObjFactory _acadWrapFactory = new AcadWraperObjFactory();
        static WoPostCreator _postCreator = new WoPostCreator();
        static TestPerformance _testPerformance = new TestPerformance();
        static AcadTextNoteMgr _textNoteMgr = new AcadTextNoteMgr();
        static AcadAssemblyInstallerManager _acadAssemblyInstaller = new AcadAssemblyInstallerManager();
        static DoCreatorService _doCreator = new DoCreatorService();
        static AcadFarLinkService _farLinkService = new AcadFarLinkService();
        static AcadNetBuilder _netBuilder2d = new AcadNetBuilder();
        static AcadVosNetBuilder _netBuilderVos = new AcadVosNetBuilder();
        static AcadEdgeNetBuilder _netEdgeBuilder = new AcadEdgeNetBuilder();
        static AcadNetService _netService = new AcadNetService();
        static AcadNetSelector _netSelector = new AcadNetSelector();
        static AcadArxService _arxService = new AcadArxService();
        static AcadAcsoNetGenerator _acsoGenerator = new AcadAcsoNetGenerator();
        static AcadNetTrunkBuilder _trunkBuilder = new AcadNetTrunkBuilder();
        static AcadMnuCommandHandler _mnuCommandHandler = new AcadMnuCommandHandler();
        static AcadLayerService _layerService = new AcadLayerService();
        static AcadNetAreaContourAttacher _areaContourAttacher = new AcadNetAreaContourAttacher();
        static CadContextMenuProvider _objContextMenuProvider = new CadContextMenuProvider();
        static CadVosUpdaterService _vosUpdaterService = new CadVosUpdaterService();
        /// <summary>
        /// Stays null until createModule assigns it; the AcadServices getter guards against reading
        /// it earlier.
        /// </summary>
        static IAcadServices _acadServices = null;

        static DbUgoFilterService _dbUgoFilter = new DbUgoFilterService();
        static UgoFileService _ugoFileService = new UgoFileService();
        static AcadTraceManager _traceManager = new AcadTraceManager();
        #endregion

        #region CwModule
        /// <summary>
        /// Выполнение задач создания модуля
        /// </summary>
        /// <returns>Номер результата операции.</returns>
        protected override Int32 createModule()
        {
            // The base creation step runs first; this override then returns 1 whatever the base
            // returned.
            base.createModule();
            _acadServices = GetServices();
            // These services are copied into static members of the text-style wrapper, Point3d and
            // ApplicationInformation, so code that depends on those members works only after
            // createModule has run.
            TextStyleSettingsRecordWraper.TextStyleMgr = _acadServices.TextStyleService;
            Point3d.MathSrv = _acadServices.MathService;
            ApplicationInformation.ProductVersion = _acadServices.GlobVars.Version;
            ApplicationInformation.ApplicationName = _acadServices.GlobVars.ApplicationName;
            return 1;
        }

        /// <summary>
        /// Prefers an already loaded assembly whose full name starts with the core prefix. If none
        /// is loaded, it loads the variant matching the process bitness; for example, a 64-bit
        /// process loads the name ending in .x64. The facade's static getServices method is then
        /// invoked with no arguments. If the type or method is not found, the lookup yields null
        /// and the next call throws. A result that is not an IAcadServices becomes null.
        /// </summary>
        private static IAcadServices GetServices()
        {
            var assemblies = AppDomain.CurrentDomain.GetAssemblies();
            // StartsWith matches both the .x64 and .x86 names, and the first loaded match in the
            // domain's order wins.
            var asm = assemblies.FirstOrDefault(t => t.FullName.StartsWith("Galmeria.Cad.Core"));
            if (asm == null)
                asm = Assembly.Load("Galmeria.Cad.Core" + (Environment.Is64BitProcess ? ".x64" : ".x86"));

            var wrapClass = asm.GetType("WsAcadWrapper.WsAcadMngWrapFacade");
            var method = wrapClass.GetMethod("getServices");
            return method.Invoke(null, null) as IAcadServices;
        }
        #endregion
        #region Service
        #region ICommutator
        /// <summary>
        /// Goes through the AcadServices getter, so it throws if called before createModule.
        /// </summary>
        public static void AcadConsolePrint(string message)
        {
            AcadServices.HighlightService.acadConsolePrint(message);
        }
        #endregion

        public static LogComponent Log
        {
            get
            { return _testCmp; }
        }
        public static UgoTypesComponent UgoTypes
        {
            get
            { return _ugoTypes; }
        }
        public static UgoDataBankComponent UgoDataBank
        {
            get
            { return _dataBank; }
        }
        public static DatabaseProxyComponent DatabaseProxy
        {
            get
            { return _databaseProxy; }
        }
        public static WoCreatorComponent WoCreator
        {
            get
            { return _objCreator; }
        }
        public static UgoBaseComponent UgoBase
        {
            get
            { return _ugoBase; }
        }
        public static TestPerformance ToolwareTest
        {
            get
            { return _testPerformance; }
        }

        /// <summary>
        /// The only getter here that checks its field: before createModule has assigned the
        /// services, it throws a plain Exception instead of returning null.
        /// </summary>
        public static IAcadServices AcadServices
        {
            get
            {
                if (_acadServices == null)
                    throw new Exception("_acadServices invalid pointer Exception");
                return _acadServices;
            }
        }
        public static AcadWraperObjFactory ObjFactory
        {
            get { return _acadWrapFactory; }
        }

        public static WoPostCreator PostCreator
        {
            get { return _postCreator; }
        }

        public static AcadTextNoteMgr TextNoteSrv
        {
            get { return _textNoteMgr; }
        }

        public static AcadAssemblyInstallerManager AcadAssemblyInstaller
        {
            get
            {
                return _acadAssemblyInstaller;
            }
        }

        public static DoCreatorService DoCreator
        {
            get { return _doCreator; }
        }

        public static AcadFarLinkService FarLinkService
        {
            get { return _farLinkService; }
        }

        public static AcadNetBuilder NetBuilder2D
        {
            get { return _netBuilder2d; }
        }

        public static AcadVosNetBuilder NetBuilderVos
        {
            get { return _netBuilderVos; }
        }

        public static AcadEdgeNetBuilder NetEdgeBuilder
        {
            get { return _netEdgeBuilder; }
        }

        public static AcadNetService NetService
        {
            get { return _netService; }
        }

        public static AcadNetSelector NetSelector
        {
            get { return _netSelector; }
        }

        public static AcadArxService ArxService
        {
            get { return _arxService; }
        }

        public static AcadAcsoNetGenerator AcsoGenerator
        {
            get { return _acsoGenerator; }
        }

        public static AcadNetTrunkBuilder TrunkBuilder
        {
            get { return _trunkBuilder; }
        }

        public static AcadMnuCommandHandler MnuCommandHandler
        {
            get { return _mnuCommandHandler; }
        }

        public static AcadLayerService LayerService
        {
            get { return _layerService; }
        }

        public static AcadNetAreaContourAttacher AreaContourAttacher
        {
            get { return _areaContourAttacher; }
        }

        /// <summary>
        /// Поставщик контекстных меню
        /// </summary>
        public static CadContextMenuProvider ObjContextMenuProvider
        {
            get { return _objContextMenuProvider; }
        }

        public static CadVosUpdaterService VosUpdaterService
        {
            get { return _vosUpdaterService; }
        }


        public static DbUgoFilterService DbUgoFilter
        {
            get
            {
                return _dbUgoFilter;
            }
        }

        public static UgoFileService UgoFileService
        {
            get
            {
                return _ugoFileService;
            }
        }

        public static AcadTraceManager TraceManager
        {
            get { return _traceManager; }
        }

        #endregion

    }
}

/*
 * Holds one process-wide instance of each service used by the SCS and electrical code. Static
 * field initializers create them when the class is first used, and static read-only properties
 * hand them out. Every caller of a property gets the same object, so any state a service keeps is
 * shared by all its users. FiderCreator is the only static service that can be replaced, and
 * DeijkstraBridgeInitService is the only per-instance one.
 */
using Galmeria.CAE;
using Galmeria.Electrica;
using Galmeria.Et;
using Galmeria.ModuleBase;
using Galmeria.SCS.CableGrooming;
using Galmeria.SCS.RoomServices;

namespace Galmeria.SCS
{
  public class ScsWireCommonModule : CwModule
  {
    /// <summary>
    /// Instance field, unlike all the others: each module object creates and exposes its own
    /// ElDeijkstraBridgeInitService.
    /// </summary>
    private ElDeijkstraBridgeInitService _deijkstraBridgeInitService = new ElDeijkstraBridgeInitService();

    /// <summary>
    /// Static initializers run once, in the order written, before the first static member access. A
    /// constructor that throws here makes the whole class unusable through
    /// TypeInitializationException.
    /// </summary>
    static ScsAutoRoomAttacher _autoRoomAttacher = new ScsAutoRoomAttacher();
    static EtModelService _etModelService = new EtModelService();
    static ScsWireDeviceCreator _wireDeviceCreator = new ScsWireDeviceCreator();
    static ElRoomPrototypeSrv _roomPrototypeService = new ElRoomPrototypeSrv();
    static CadLayerService _layerService = new CadLayerService();
    static ScsPostAttacher _postAttacher = new ScsPostAttacher();
    static ScsCanalLoadChecker _canalLoadChecker = new ScsCanalLoadChecker();
    static AutoValueWireSetService _autoValueWireSetService = new AutoValueWireSetService();
    static ElCanalWireTracer _canalWireTracer = new ElCanalWireTracer();
    static ElGroupBuilder _elGroupNetBuilder = new ElGroupBuilder();
    static ScsCanalFillerService _canalFilerService = new ScsCanalFillerService();
    static ScsControlCableMaster _controlCableMaster = new ScsControlCableMaster();
    static ScsRoomNumeratorService _roomNumeratorService = new ScsRoomNumeratorService();
    static BuildingMarkService _buildingMarkService = new BuildingMarkService();
    static PictureGenarator _pictureGenarator = new PictureGenarator();
    static View3DService _view3DService = new View3DService();
    static GcAutoLinker _gcAutoLinker = new GcAutoLinker();
    static CcAutoLinker _ccAutoLinker = new CcAutoLinker(); 
    static TbAutoLinker _tbAutoLinker = new TbAutoLinker();
    static CcDbAdaptorService _ccDbAdaptorService = new CcDbAdaptorService();
    static TbDbAdaptorService _tbDbAdaptorService = new TbDbAdaptorService();
    static GcDbAdaptorService _gcDbAdaptorService = new GcDbAdaptorService();
    static ScsFittingInstaller _fittingInstaller = new ScsFittingInstaller();
    static ScsTraceCutService _traceCutService = new ScsTraceCutService();
    static ScsNetTraceHSetter _netTraceHSetter = new ScsNetTraceHSetter();
    static ScsCableGroomingService _cableGroomingSrv = new ScsCableGroomingService();
    static RoomDraw3dService _roomDraw3DService = new RoomDraw3dService();
    static Extruder _extruder = new Extruder();
    static ScsWcExcelExportService _dbExcelExportService = new ScsWcExcelExportService();
    static ScsTraceCutSettingService _traceCutSettingService = new ScsTraceCutSettingService();
    static ScsRoomObjectOrderService _roomObjectOrderService = new ScsRoomObjectOrderService();
    static ElEarthingService _earthService = new ElEarthingService();
    static ShellBusBuilder _shellBusBuilder = new ShellBusBuilder();
    static FiderCreator _fiderCreator = new FiderCreator();
    static ElNetCalculator _netCalc = new ElNetCalculator();
    /// <summary>
    /// Configured at creation with a CaePowerCalcFactory as its AppCalcFactory, so every user of
    /// PowerCalculator shares that factory.
    /// </summary>
    static ElPowerCalculator _spCalcService = new ElPowerCalculator { AppCalcFactory = new Galmeria.Electrica.Calc.CaePowerCalcFactory() };
    static ElDeltaUCalculator _deltaUcalc = new ElDeltaUCalculator();
    static ElLeakICalculator _leakICalculator = new ElLeakICalculator();
    static ElKzCalculator _kzCalculatorByIter = new ElKzCalculator();
    static ElKzWireHeatCalculator _kzWireHeatCalculator = new ElKzWireHeatCalculator();
    static GroupBuilderWizard _groupBuilder = new GroupBuilderWizard();
    static ElBuildTrainService _buildTrain = new ElBuildTrainService();
    static ScsShellDistrComposeService _scsShellDistrComposeService = new ScsShellDistrComposeService();
    static ScsShellSchemaGenerator _shellSchemaGen = new ScsShellSchemaGenerator();
    
    public static ScsAutoRoomAttacher AutoRoomAttacher
    {
      get { return _autoRoomAttacher; }
    }
    public static EtModelService EtModelService
    {
      get { return _etModelService; }
    }
    public static ScsWireDeviceCreator WireDeviceCreator
    {
      get { return _wireDeviceCreator; }
    }
    public static ElRoomPrototypeSrv RoomPrototypeService
    {
      get { return _roomPrototypeService; }
    }
    public static CadLayerService LayerService
    {
      get { return _layerService; }
    }
    public static ScsPostAttacher PostAttacher
    {
      get { return _postAttacher; }
    }
    public static ScsCanalLoadChecker CanalLoadChecker
    {
      get { return _canalLoadChecker; }
    }
    public static AutoValueWireSetService AutoValueWireSetService
    {
      get { return _autoValueWireSetService; }
    }
    public static ElCanalWireTracer CanalWireTracer
    {
      get { return _canalWireTracer; }
    }
    /// <summary>
    /// Returns the ElGroupBuilder; the separate GroupBuilder property returns a GroupBuilderWizard,
    /// which is a different type.
    /// </summary>
    public static ElGroupBuilder GroupNetBuilderService
    {
      get { return _elGroupNetBuilder; }
    }

    public static ScsCanalFillerService CanalFilerService
    {
      get { return _canalFilerService; }
    }

    public static ScsControlCableMaster ControlCableMaster
    {
      get { return _controlCableMaster; }
    }

    public static ScsRoomNumeratorService RoomNumeratorService
    {
      get { return _roomNumeratorService; }
    }

    /// <summary>
    /// BuildingMark's Room and Territory passes ask this service for a resolver per mark type. A
    /// null resolver makes them fall back to their own type filter.
    /// </summary>
    public static BuildingMarkService BuildingMarkService
    {
      get { return _buildingMarkService; }
    }
    public static PictureGenarator PictureGenarator
    {
      get { return _pictureGenarator; }
    }
    public static View3DService View3DService
    {
      get { return _view3DService; }
    }

    public static GcAutoLinker GcAutoLinker
    {
      get { return _gcAutoLinker; }
    }
    public static CcAutoLinker CcAutoLinker
    {
      get { return _ccAutoLinker; }
    }
    public static TbAutoLinker TbAutoLinker
    {
      get { return _tbAutoLinker; }
    }

    public static CcDbAdaptorService CcDbAdaptorService
    {
      get { return _ccDbAdaptorService; }
    }

    public static TbDbAdaptorService TbDbAdaptorService
    {
      get { return _tbDbAdaptorService; }
    }

    public static GcDbAdaptorService GcDbAdaptorService
    {
      get { return _gcDbAdaptorService; }
    }
    public static ScsFittingInstaller FittingInstaller
    {
      get { return _fittingInstaller; }
    }

    public static ScsTraceCutService TraceCutService
    {
      get { return _traceCutService; }
    }

    public static ScsNetTraceHSetter NetTraceHSetter
    {
      get { return _netTraceHSetter; }
    }


    public static ScsCableGroomingService CableGroomingSrv
    {
      get { return _cableGroomingSrv; }
    }
    public static RoomDraw3dService RoomDraw3DService
    {
      get { return _roomDraw3DService; }
    }
    public static Extruder Extruder
    {
      get { return _extruder; }
    }
    /// <summary>
    /// Returns the ScsWcExcelExportService under the name DbExcelExportService.
    /// </summary>
    public static ScsWcExcelExportService DbExcelExportService
    {
      get { return _dbExcelExportService; }
    }
    public static ScsTraceCutSettingService TraceCutSettingService
    {
      get { return _traceCutSettingService; }
    }

    /// <summary>
    /// BuildingMark's Room and Territory passes sort their collected objects through this service
    /// before numbering. Its order therefore fixes the room numbers and, through concatenation, the
    /// floor, building and project numbers.
    /// </summary>
    public static ScsRoomObjectOrderService RoomObjectOrderService
    {
      get { return _roomObjectOrderService; }
    }

    public static ElEarthingService EarthService
    {
      get { return _earthService; }
    }

    public static ShellBusBuilder ShellBusBuilder
    {
      get { return _shellBusBuilder; }
    }
    /// <summary>
    /// The only settable static service. Assigning a new FiderCreator replaces it for every later
    /// caller in the process, while references taken earlier keep the old instance.
    /// </summary>
    public static FiderCreator FiderCreator
    {
      get { return _fiderCreator; }
      set { _fiderCreator = value; }
    }
    public static ElNetCalculator NetCalc
    {
      get { return _netCalc; }
    }
    /// <summary>
    /// Backed by _spCalcService, the instance configured with CaePowerCalcFactory above.
    /// </summary>
    public static ElPowerCalculator PowerCalculator
    {
      get { return _spCalcService; }
    }
    public static ElDeltaUCalculator DeltaUCalculator
    {
      get { return _deltaUcalc; }
    }

    public static ElLeakICalculator LeakICalculator
    {
      get { return _leakICalculator; }
    }

    /// <summary>
    /// Backed by the field _kzCalculatorByIter; both names refer to the single ElKzCalculator
    /// instance.
    /// </summary>
    public static ElKzCalculator KzCalculator
    {
      get { return _kzCalculatorByIter; }
    }
    public static ElKzWireHeatCalculator KzWireHeatCalculator
    {
      get { return _kzWireHeatCalculator; }
    }

    /// <summary>
    /// Returns the GroupBuilderWizard, distinct from the ElGroupBuilder that GroupNetBuilderService
    /// returns.
    /// </summary>
    public static GroupBuilderWizard GroupBuilder
    {
      get { return _groupBuilder; }
    }

    /// <summary>
    /// Per-module accessor, so two module instances return different service objects.
    /// </summary>
    public ElDeijkstraBridgeInitService DeijkstraBridgeInitService
    {
      get
      {
        return _deijkstraBridgeInitService;
      }
    }

  
    /// <summary>
    /// Static, so it is available without a module instance, unlike DeijkstraBridgeInitService just
    /// above.
    /// </summary>
    public static ElBuildTrainService BuildTrainSrv
    {
      get
      {
        return _buildTrain;
      }
    }

    public static ScsShellDistrComposeService ShellDistrComposeService
    {
      get
      {
        return _scsShellDistrComposeService;
      }
    }

    /// <summary>
    /// Like the other shared services, it is created once and has no setter, so it is never
    /// replaced.
    /// </summary>
    public static ScsShellSchemaGenerator ShellSchemaGen
    {
      get { return _shellSchemaGen; }
    }
  }
}

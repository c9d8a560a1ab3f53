using Galmeria.ModuleBase;
using Galmeria.OPS.BusBuilder;
using Galmeria.OPS.GostTable;

namespace Galmeria.OPS {
  /// <summary>
  /// Holds the alarm subsystem services as static singletons shared across the whole process.
  /// </summary>
  public sealed class OpsModule : CwModule {
    /// <summary>
    /// Each service is created once when the class is first used and is never replaced, so every
    /// caller gets the same instance.
    /// </summary>
    private static OpsPropertyPageFilter _propPageFilter = new OpsPropertyPageFilter();
    private static OpsLayerService _layerService = new OpsLayerService();
    private static OpsNotifierSoundZoneService _notifierSoundService = new OpsNotifierSoundZoneService();
    private static OpsBusBuilder _busBuilder = new OpsBusBuilder();
    private static OpsTableService _tableService = new OpsTableService();
    private static OpsReplaceService _replaceService = new OpsReplaceService();
    private static OpsFarthestPointService _farthestPointService = new OpsFarthestPointService();
    private static OpsTrainKitItemResolver _opsTrainResolver = new OpsTrainKitItemResolver();

    /// <summary>
    /// Получить сервис работы со свойствами ОПС
    /// </summary>
    public static OpsPropertyPageFilter PropPageFilter {
      // The getters only return the stored instances; no getter here creates a new object.
      get { return _propPageFilter; }
    }
    /// <summary>
    /// Получить сервис для работы со слоями
    /// </summary>
    public static OpsLayerService LayerService {
      get { return _layerService; }
    }
    /// <summary>
    /// Получить сервис для работы со звуковыми зонами
    /// </summary>
    public static OpsNotifierSoundZoneService NotifierSoundZoneService {
      get { return _notifierSoundService; }
    }
    /// <summary>
    /// Получить построитель сетей ОПС
    /// </summary>
    public static OpsBusBuilder BusBuilder {
      get { return _busBuilder; }
    }
    /// <summary>
    /// Получить сервис таблицы состава системы
    /// </summary>
    public static OpsTableService TableService {
      get { return _tableService; }
    }
    /// <summary>
    /// Получить сервис автозамены элементов ОПС
    /// </summary>
    public static OpsReplaceService ReplaceService {
      get { return _replaceService; }
    }

    /// <summary>
    /// Returns the single shared farthest-point service.
    /// </summary>
    public static OpsFarthestPointService FarthestPointService { get { return _farthestPointService; } }
    /// <summary>
    /// Получить ресолвер "составов-брендов" кита шлейфов.
    /// </summary>
    public static OpsTrainKitItemResolver TrainResolver { get { return _opsTrainResolver; } }
  }
}

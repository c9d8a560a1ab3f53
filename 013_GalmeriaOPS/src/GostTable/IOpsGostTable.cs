using Galmeria.CAE;

namespace Galmeria.OPS.GostTable
{
  /// <summary>
  /// Тип таблицы
  /// </summary>
  public enum OpsTableEnum
  {
    /// <summary>
    /// Точечный дымовой
    /// </summary>
    POINT_SMOKE,
    /// <summary>
    /// Точечный тепловой
    /// </summary>
    POINT_THERMAL,
    /// <summary>
    /// Линейный дымовой
    /// </summary>
    LINEAR_SMOKE,
    /// <summary>
    /// Линейный тепловой
    /// </summary>
    LINEAR_THERMAL,
  }

  /// <summary>
  /// Интерфейс информации о таблице
  /// </summary>
  public interface IOpsTable : ICaeColumnInfoTable
  {
    /// <summary>
    /// Тип таблицы
    /// </summary>
    OpsTableEnum TableType { get; }
  }

}

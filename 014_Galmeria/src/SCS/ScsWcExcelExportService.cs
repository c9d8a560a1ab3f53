using Galmeria.ModuleBase;

namespace Galmeria.SCS
{
  /// <summary>
  /// The module's component for exporting the cabling catalogue tables to Excel; the export itself
  /// runs through the database editor's Excel generator (AddIn.ExcelGenerator).
  /// </summary>
  public class ScsWcExcelExportService : CwComponent
  {
  }
}

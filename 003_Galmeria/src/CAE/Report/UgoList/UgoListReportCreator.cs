namespace Galmeria.CAE.Report.UgoList
{
    /// <summary>
    /// Makes the new symbol-legend document of a project (the Studio's creator of the UgoList document type).
    /// </summary>
    public class UgoListReportCreator : DocReportCreator<Galmeria.CAE.UgoList>
    {
    }
}

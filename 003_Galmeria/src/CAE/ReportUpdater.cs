/*
 * Builds a new TCommand bound to the given report and its Document, then runs it at once through
 * DoImpl.
 */
namespace Galmeria.CAE
{
    public static class ReportUpdater
    {
        public static void UpdateReport<TReport, TCommand>(TReport document)
            where TReport : ReportDocument
            where TCommand : DocReportCommand<TReport>, new()
        {
            TCommand command = new TCommand { DocumentObject = document, Document = document.Document };
            command.DoImpl();
        }
    }
}

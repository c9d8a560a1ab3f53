/*
 * Runs after the base Do has captured the active document and checked its pattern, then passes
 * that document's Report to CaeTableGenerator to generate the output.
 */
using Galmeria.Controls.UI;
using Galmeria.Studio.Core;
using System.Windows;
using Galmeria.Studio.DocCore;


namespace Galmeria.CAE
{
    public class CreateExcelCommand<T> : DocReportCommand<T>, 
        ICommandNoActivateMainForm where T : ReportDocument
    {
        public override void DoImpl()
        {
            var pattern = DocumentObject;
      
            var tableGenerator = new Galmeria.DocumentReport.CaeTableGenerator(pattern.Report);
            tableGenerator.GenerateDocument();
        }
    }
}

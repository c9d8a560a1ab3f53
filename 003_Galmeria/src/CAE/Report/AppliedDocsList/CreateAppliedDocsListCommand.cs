/*
 * When the data grid's IsFv flag is false, the command shows a message and stops. Otherwise it
 * builds a WsReportTable. Header and content styles and heights are looked up by name through the
 * report service. The table and the current document then go to CadDwgDataGenerator.
 */
using Galmeria.Controls.UI;
using Galmeria.Studio.Core;
using System.Windows;
using Galmeria.Studio.DocCore;
using Galmeria.DocumentReport;
using static Galmeria.Acad.ToolwareModule;
using Galmeria.Acad;

namespace Galmeria.CAE.Report.AppliedDocsList
{
    public class CreateAppliedDocsListCommand : DocReportCommand<Galmeria.CAE.AppliedDocsList>, Galmeria.Studio.Core.ICommandNoActivateMainForm
    {
        public override void DoImpl()
        {
            if (!Studio.Forms.DataGridObjects.IsFv)
            {
                GalvaRio.Utils.MessageBox.Show(Studio.MessageStrs.BOX_MESSAGE, Studio.MessageStrs.BOX_TITLE, Utils.BvMessageBoxButton.OK, Utils.BvMessageBoxImage.Information);
                return;
            }
            // Each style name is used for both the style and its text height, so the header and
            // the content can be sized independently.
            var tabel = new WsReportTable();
            tabel.HeaderStyle = AcadServices.ReportService.GetTextStyle("DOCSLIST_HEAD_STYLE");
            tabel.HeaderHeight = AcadServices.ReportService.GetTextHeight("DOCSLIST_HEAD_STYLE");
            tabel.ContentStyle = AcadServices.ReportService.GetTextStyle("DOCSLIST_CONT_STYLE");
            tabel.ContentHeight = AcadServices.ReportService.GetTextHeight("DOCSLIST_CONT_STYLE");
            
            CadDwgDataGenerator.GenerateCadDocument(tabel, DocumentObject);
        }
    }
}

/*
 * Builds a drawings-list report. When DataGridObjects.IsFv holds, it sets up an Acad report table
 * with header and content text styles and heights looked up by name, then hands the table and
 * DocumentObject to CadDwgDataGenerator.GenerateCadDocument; otherwise it only shows an
 * information box.
 */
using System.Windows.Forms;
using Acad = Galmeria.Acad;
using static Galmeria.Acad.ToolwareModule;
using Galmeria.Studio.Core;
using Galmeria.Utils;
using Galmeria.Studio.Tree;
using Galmeria.Studio;
using Galmeria.Studio.Forms;

namespace Galmeria.CAE.Report.WorkingDrawingList
{
    public class CreateWorkingDrawingsListCommand : DocReportCommand<WorkingDrawingsList>, ICommandNoActivateMainForm
    {
        public override void DoImpl()
        {
            // The guard comes first, so no styles are fetched and no table is created when the
            // check fails.
            if (!DataGridObjects.IsFv)
            {
                GalvaRio.Utils.MessageBox.Show(MessageStrs.BOX_MESSAGE, MessageStrs.BOX_TITLE, BvMessageBoxButton.OK, BvMessageBoxImage.Information);
                return;
            }

            var contentStyle = Acad.ToolwareModule.AcadServices.ReportService.GetTextStyle("DRAWINGSLIST_CONT_STYLE");
            var headerStyle = Acad.ToolwareModule.AcadServices.ReportService.GetTextStyle("DRAWINGSLIST_HEAD_STYLE");
            var contentHeight = Acad.ToolwareModule.AcadServices.ReportService.GetTextHeight("DRAWINGSLIST_CONT_STYLE");
            var headerHeight = Acad.ToolwareModule.AcadServices.ReportService.GetTextHeight("DRAWINGSLIST_HEAD_STYLE");
            // All four style and height settings are assigned before the table is passed to the
            // generator.
            var rt = new Acad.WsReportTable();

            rt.HeaderStyle = headerStyle;
            rt.HeaderHeight = headerHeight;
            rt.ContentStyle = contentStyle;
            rt.ContentHeight = contentHeight;

            CadDwgDataGenerator.GenerateCadDocument(rt, DocumentObject);
        }
    }
}

/*
 * Runs the room explication report as a CAD drawing. Unless DataGridObjects.IsFv is set, it only
 * shows an information box. Otherwise it builds a report table styled from the two room
 * explication text styles and passes that table, with the current document, to the DWG generator.
 */
using Galmeria.Studio.Forms;
using Galmeria.Studio;
using Galmeria.Studio.Core;
using Galmeria.Utils;
using Galmeria.CAE.Reports;
using Galmeria.Acad;
using Galmeria.SCS;

namespace Galmeria.CAE.Reports
{
    public sealed class CaeCreateRoomExplicationDwgCommand : DocReportCommand<RoomExplication>, ICommandNoActivateMainForm
    {
        public override void DoImpl()
        {
            if (!DataGridObjects.IsFv)
            {
                GalvaRio.Utils.MessageBox.Show(MessageStrs.BOX_MESSAGE, MessageStrs.BOX_TITLE, BvMessageBoxButton.OK, BvMessageBoxImage.Information);
                return;
            }

            var cadModel = new WsReportTable()
            {
                HeaderStyle = ToolwareModule.AcadServices.ReportService.GetTextStyle(CwTextStyles.ROOM_EXPLICATION_HEAD_STYLE),
                HeaderHeight = ToolwareModule.AcadServices.ReportService.GetTextHeight(CwTextStyles.ROOM_EXPLICATION_HEAD_STYLE),
                ContentStyle = ToolwareModule.AcadServices.ReportService.GetTextStyle(CwTextStyles.ROOM_EXPLICATION_CONT_STYLE),
                ContentHeight = ToolwareModule.AcadServices.ReportService.GetTextHeight(CwTextStyles.ROOM_EXPLICATION_CONT_STYLE)
            };

            // DocumentObject is cast directly, so anything other than a ReportDocument throws
            // InvalidCastException here.
            CadDwgDataGenerator.GenerateCadDocument(cadModel, (ReportDocument)DocumentObject);
        }
    }
}

/*
 * Command that draws a specification document into the CAD drawing. It first checks a data-grid
 * flag and, if the flag is not set, shows a warning and stops.
 */
using System.Windows;
using Galmeria.Acad;
using static Galmeria.Acad.ToolwareModule;
using Galmeria.Data;
using Galmeria.Studio;
using Galmeria.Studio.Core;
using Galmeria.Studio.Forms;
using Galmeria.Utils;

namespace Galmeria.CAE
{
	public class CreateSpecificationDwgCommand : DocReportCommand<Specification>, ICommandNoActivateMainForm
	{
		public override void DoImpl()
		{
			if (!Studio.Forms.DataGridObjects.IsFv)
			{
				GalvaRio.Utils.MessageBox.Show(Studio.MessageStrs.BOX_MESSAGE, Studio.MessageStrs.BOX_TITLE, BvMessageBoxButton
					.OK,
					BvMessageBoxImage.Warning);
				return;
			}
			// Header and content text style and height are read from the named report styles. The
			// generator then builds the drawing from this table and the command's document object.
			WsReportTable reportTable = new WsReportTable()
			{
				HeaderStyle = AcadServices.ReportService.GetTextStyle("EQUIP_HEAD_STYLE"),
				HeaderHeight = AcadServices.ReportService.GetTextHeight("EQUIP_HEAD_STYLE"),
				ContentStyle = AcadServices.ReportService.GetTextStyle("EQUIP_CONT_STYLE"),
				ContentHeight = AcadServices.ReportService.GetTextHeight("EQUIP_CONT_STYLE")
			};

			CadDwgDataGenerator.GenerateCadDocument(reportTable, DocumentObject);
		}
	}
}

/*
 * Draws a room explication table in the current CAD drawing from the open report document. It uses
 * the first-page template of the report's pattern and a scale factor taken from the current paper.
 */
using System.IO;

using Galmeria.Studio.Core;
using Galmeria.Studio.Forms;
using System.Collections.Generic;
using System;

namespace Galmeria.CAE.Report.RoomExplication
{
    public class RoomExplicationCreateCommand : DocReportCommand<Galmeria.CAE.RoomExplication>, ICommandNoActivateMainForm
    {
        /// <summary>
        /// Stops with an information message when the DataGridObjects flag is off. It stops with an
        /// error when the template path is empty or the file is missing; that message shows the
        /// configured first-page name, not the full path.
        /// </summary>
        public override void DoImpl()
        {
            if (!DataGridObjects.IsFv)
            {
            	GalvaRio.Utils.MessageBox.Show(Galmeria.Studio.MessageStrs.BOX_MESSAGE, Galmeria.Studio.MessageStrs.BOX_TITLE, Galmeria.Utils.BvMessageBoxButton.OK, Galmeria.Utils.BvMessageBoxImage.Information);
				return;
            }

            var pattern = DocumentObject.Report.Pattern.Document as RoomExplPatternDocumentItem;

            string template = pattern.GetDocTemplateFullPath(pattern.CadDocFirstPage);
            if (String.IsNullOrEmpty(template))
            {
				GalvaRio.Utils.MessageBox.Show("Не задан шаблон", "Ошибка", Galmeria.Utils.BvMessageBoxButton.OK, Galmeria.Utils.BvMessageBoxImage.Error);
                return;
            }
			if (!File.Exists(template))
            {
				GalvaRio.Utils.MessageBox.Show(String.Format("Не существует файл '{0}'", pattern.CadDocFirstPage), "Ошибка", Galmeria.Utils.BvMessageBoxButton.OK, Galmeria.Utils.BvMessageBoxImage.Error);
                return;
            }
            
            // Получение информации
            List<List<string>> info = ReportDocument.GetDataFromReport(DocumentObject);

            // The CAD window is activated before the current paper is read.
            Galmeria.Acad.ToolwareModule.AcadServices.Project.activateCadWindow();
            Galmeria.Acad.PaperData paperData = Galmeria.Acad.ToolwareModule.AcadServices.Project.getCurrentPaperData();

            // The scale factor is paper scale over CAD unit: for example, 100 and 0.5 give 200. If
            // either value is zero, k stays 1.0.
            double k = 1.0;
            if (paperData.PaperScale != 0.0 && paperData.AcadUnit != 0.0)
                k = paperData.PaperScale / paperData.AcadUnit;

            // Построение таблицы
            Galmeria.Acad.ToolwareModule.AcadServices.ReportService.CreateTable(template, info, k);
        }
    }

}

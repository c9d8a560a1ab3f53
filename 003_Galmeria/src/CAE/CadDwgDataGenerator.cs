/*
 * Fills a CAD report table from a report document and its DWG pattern, then asks the CAD report
 * service to build the drawing. GenerateCadDocument first calls SetDataToReport. That method
 * checks the pattern and sets the template paths, the line counts per page and the page format. It
 * adds one column per visible pattern column and copies every document record into a row; any
 * failed check stops generation. Then the shared document data provider is pointed at the document
 * to collect custom field names and values, the row and second-page template databases are opened,
 * makeReport runs, and a finally block closes whatever was opened.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Galmeria.Acad;
using Galmeria.Studio.DocCore;

namespace Galmeria.CAE
{
    /// <summary>
    /// Vyvod otchjota v svjaznyj tablichnyj dokument CAD
    /// </summary>
    public static class CadDwgDataGenerator
    {
        /// <summary>
        /// Vypolnjaet zapolnenie formy otchjota i vyvod otchjota v CAD
        /// </summary>
        public static void GenerateCadDocument(WsReportTable report, ReportDocument
            reportDocument)
        {
            // SetDataToReport shows its own message for missing templates or tags; on any false
            // result nothing is opened or generated.
            if (!SetDataToReport(report, reportDocument))
                return;

            // The shared provider is pointed at this document first, so the custom fields read on
            // the next line belong to it; the assignment stays in place after this method returns.
            CaeModule.DocDataProvider.Document = reportDocument;
            IDictionary<string, string> customFields = CaeModule.DocDataProvider.GetCustomFieldValues();

            // RowPath and OtherPage are set by SetDataToReport; when both resolve to the same
            // file, that file is opened and closed only once.
            bool secondPageIsDefined = (report.RowPath != report.OtherPage);
            ErrCode firstPageOpenCode = Acad.ToolwareModule.AcadServices.Database.openDataBase(
                report.RowPath, false);
            // Starts as a failure code so the finally block does not close a second database that
            // was never opened.
            ErrCode secondPageOpenCode = ErrCode.eFAIL;
            if (secondPageIsDefined)
                secondPageOpenCode = Acad.ToolwareModule.AcadServices.Database.openDataBase(
                    report.OtherPage, false);

            try
            {
                // Field names and values are passed as two lists built from the same dictionary's
                // Keys and Values.
                ErrCode retVal =
                    Acad.ToolwareModule.AcadServices.ReportService.
                        makeReport(report, new List<string>(customFields.Keys),
                                   new List<string>(customFields.Values));
                // Only eInvalidInput is reported to the user; any other code from makeReport ends
                // the method without a message.
                if (retVal == ErrCode.eInvalidInput)
                {
                    GalvaRio.Utils.MessageBox.Show("Неверный файл шаблона или устаревшие данные. " +
                        "Обновите данные и повторите попытку.", "Ошибка генерации документа",
                       Galmeria.Utils.BvMessageBoxButton.OK, Galmeria.Utils.BvMessageBoxImage.Warning);
                }

            }
            finally
            {
                // A database is closed only when its own open call returned sOK, so a failed open
                // is not followed by a close.
                if (firstPageOpenCode == ErrCode.sOK)
                    Acad.ToolwareModule.AcadServices.Database.closeDataBase(report.RowPath);

                if (secondPageIsDefined && secondPageOpenCode == ErrCode.sOK)
                    Acad.ToolwareModule.AcadServices.Database.closeDataBase(report.OtherPage);
            }

        }

        /// <summary>
        /// Заполнение данных
        /// </summary>
        /// <param name="report"></param>
        /// <param name="reportDocument"></param>
        /// <returns></returns>
        private static bool SetDataToReport(WsReportTable report, ReportDocument
             reportDocument)
        {
            // A pattern that is not a DWG pattern makes the method return false without any
            // message.
            ICadDwgPattern pattern = reportDocument.Report.Pattern.Document as
                ICadDwgPattern;
            if (pattern == null)
                return false;

            string message;
            // The row block template is required; an empty name stops generation with a message.
            if (string.IsNullOrEmpty(pattern.CadDocBlocks))
            {
                message = "Обновите документ.\nНеверно задан формат шаблона." +
                "\nНе задан шаблон строк отчета для генерации в CAD";
                GalvaRio.Utils.MessageBox.Show(message, "Ошибка шаблона",
                    Galmeria.Utils.BvMessageBoxButton.OK, Galmeria.Utils.BvMessageBoxImage.Information);
                return false;
            }
            // Template names are combined with the document's base folder, e.g. base folder
            // D:\Docs and CadDocBlocks rows.dwg give D:\Docs\rows.dwg. RowPath is assigned before
            // the later checks, so it stays set on report even when one of them fails.
            report.RowPath = Path.Combine(reportDocument.GetBaseFolder(),
                                          pattern.CadDocBlocks);

            // The header path is built from the same CadDocBlocks name as the row path.
            report.HeaderPath = Path.Combine(reportDocument.GetBaseFolder(),
                                             pattern.CadDocBlocks);
            // The line counts for the first page and for the following pages, and the page format,
            // are copied from the pattern as they are.
            report.PerStartLines = pattern.PerStartPage;
            report.PerNextLines = pattern.PerNextPage;
            report.PageFormat = pattern.PageFormat;
            string manualFileName;
            if (!string.IsNullOrEmpty(pattern.CadDocFirstPage))
            {
                report.FirstPage = Path.Combine(reportDocument.GetBaseFolder(),
                                                pattern.CadDocFirstPage);
                // With custom templates enabled, the user picks a DWG file starting from the
                // pattern's first page; cancelling returns false without a message.
                if (CaeModule.DocumentGenerator.UseCustomTemplate)
                {
                    if (ReportDocument.SelectTemplate(report.FirstPage, ReportDocument.FileTypeEnum.DWG,
                                                      out manualFileName))
                        report.FirstPage = manualFileName;
                    else
                        return false;
                }
            }
            else
            {
                message = "Обновите документ.\nНеверно задан формат шаблона." +
                "\nНе задан шаблон первой старницы отчета для генерации в CAD";
                GalvaRio.Utils.MessageBox.Show(message, "Ошибка шаблона",
                    Galmeria.Utils.BvMessageBoxButton.OK, Galmeria.Utils.BvMessageBoxImage.Information);
                return false;
            }
            // The second-page template is also required; GenerateCadDocument opens this file along
            // with RowPath.
            if (!string.IsNullOrEmpty(pattern.CadDocSecondPage))
            {
                report.OtherPage = System.IO.Path.Combine(reportDocument.GetBaseFolder(),
                                                           pattern.CadDocSecondPage);
            }
            else
            {
                message = "Обновите документ.\nНеверно задан формат шаблона." +
               "\nНе задан шаблон второй старницы отчета для генерации в CAD";
                GalvaRio.Utils.MessageBox.Show(message, "Ошибка шаблона",
                    Galmeria.Utils.BvMessageBoxButton.OK, Galmeria.Utils.BvMessageBoxImage.Information);

                return false;
            }

            #region colums

            // cols is reused for the records below, so header columns and row cells follow the
            // same set and order.
            var cols = reportDocument.Report.Pattern.Document.GetChildren<PatternDocumentColumnItem>();
            // Reset before columns are added; nothing in this method sets it back to true.
            report.IsNumerical = false;
            foreach (var col in cols)
            {
                // Hidden columns are skipped both here and when filling rows, so they never reach
                // the CAD report.
                if (col.Visible)
                {
                    // A visible column without a Tag stops generation, because the Tag keys the
                    // column in the CAD table; columns already added stay on report.
                    if (string.IsNullOrEmpty(col.Tag))
                    {
                        message = string.Format("Для колонки {0} не задан параметр Tag для вывода в CAD",
                                                col.Text);
                        message = "Обновите документ.\nНеверно задан формат шаблона." + "\n" + message;
                        GalvaRio.Utils.MessageBox.Show(message, "Ошибка шаблона",
                            Galmeria.Utils.BvMessageBoxButton.OK, Galmeria.Utils.BvMessageBoxImage.Information);
                        return false;
                    }
                    report.addColumn(col.Tag);
                }
            }

            #endregion colums

            #region records

            // Each document record becomes one CAD row, in DocRecords order; with no records the
            // report gets columns but no rows.
            foreach (var record in reportDocument.Report.DocRecords)
            {
                WsReportRecordColl row = report.addNewRecord();
                foreach (var col in cols)
                {
                    if (col.Visible)
                    {
                        // Fields are read by the column's display Text but written under its Tag;
                        // a null field leaves that cell unset.
                        var field = record[col.Text];
                        if (field != null) row[col.Tag] = field.StringValue;
                    }
                }
            }

            #endregion records

            // Reached only when every template name and every visible column Tag was present.
            return true;
        }
    }
}

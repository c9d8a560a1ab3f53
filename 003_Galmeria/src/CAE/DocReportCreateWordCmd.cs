/*
 * Command that writes a report to a Word document. It first checks the IsFv flag, then points the
 * shared DocDataProvider at this command's document. It takes the template path from the pattern's
 * IWordPattern, may let the user pick another template, and then writes the report with a new
 * CaeDocumentGenerator.
 */
using System.Windows;

using Galmeria.Reflection;
using Galmeria.DocumentReport;
using Galmeria.Studio;
using Galmeria.Studio.Core;

namespace Galmeria.CAE
{
    public class DocReportCreateWordCmd<T> : DocReportCommand<T>, ICommandNoActivateMainForm
        where T:ReportDocument
    {
        public override void DoImpl()
        {
            // When the flag is false, the user only sees an information message and nothing is
            // changed.
            if (!Galmeria.Studio.Forms.DataGridObjects.IsFv)
            {
                GalvaRio.Utils.MessageBox.Show(MessageStrs.BOX_MESSAGE, MessageStrs.BOX_TITLE, Galmeria.Utils.BvMessageBoxButton.OK, Galmeria.Utils.BvMessageBoxImage.Information);
                return;
            }
            
            // переназначить источник данных
            CaeModule.DocDataProvider.Document = DocumentObject;

            // генерировать документ системным компонентом
            IWordPattern iwp = DocumentObject.Report.Pattern.Document as IWordPattern;
            // A pattern without IWordPattern ends the command silently, after the data provider
            // has already been reassigned.
            if (iwp == null) return;
            string templatePath = iwp.GetDocTemplateFullPath( iwp.WordDocTemplate );
            
            // With custom templates enabled, the system template path is offered as the starting
            // choice.
            if (CaeModule.DocumentGenerator.UseCustomTemplate)
            {
                string newTemplatePath;
                if (ReportDocument.SelectTemplate(templatePath, ReportDocument.FileTypeEnum.DOC, out newTemplatePath))
                {
                    templatePath = newTemplatePath;
                }
                else
                {
                    // Если в процессе выбора шаблона пользователь нажал Cancel - выходим из команды,
                    // не создавая документ по системному шаблону.
                    return;
                }
            }
			
            CaeDocumentGenerator gen = new CaeDocumentGenerator();
            gen.Write(this.DocumentObject.Report, templatePath, CaeModule.DocDataProvider);
        }
    }
}

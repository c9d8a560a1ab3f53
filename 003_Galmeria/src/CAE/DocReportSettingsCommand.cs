/*
 * Shows the report settings dialog for a document and keeps the document's template file and the
 * settings manager's active pattern for its configuration in sync. Do loads the document and its
 * object model, then runs DoImpl. DoImpl makes the document's template the active pattern while
 * the dialog is open and copies the resulting choice into the document and its child documents. It
 * then puts back the active pattern that was set before.
 */
using System;
using System.Windows.Forms;

namespace Galmeria.CAE
{
    /// <summary>
    /// Вывод окна "Настройка отчета" параметром в который загружается xml-файл
    /// содержащий настройки оформления.
    /// </summary>
    /// <typeparam name="T">Тип об.модели документа</typeparam>
    public sealed class DocReportSettingsCommand<T> : DocReportCommand<T> where T : ReportDocument
    {
        /// <summary>Поддерживается ли</summary>
        public override bool Supported
        {
            // The command is offered only when the base command is supported and the settings
            // manager allows the settings command.
            get
            {
                if (!base.Supported) return false;
                if (!Galmeria.Studio.DocCore.DocSettingsManager.IsShowSettingCommand) return false;
                return true;
            }
        }

        public override void Do()
        {
            // Both properties must be set before DoImpl, which dereferences DocumentObject
            // straight away.
            Document = GetDocument();
            DocumentObject = GetDocumentObject();
            DoImpl();
        }

        public override void DoImpl()
        {
            string configName = DocumentObject.GetConfigName();
            string conf = DocumentObject.GetSchemaName();

            string curActivePattern = Galmeria.Studio.DocCore.DocSettingsManager.GetActivePattern(configName);
            // An empty template falls back to the current active pattern, so the next step does
            // not set an empty pattern unless none was active.
            if (string.IsNullOrEmpty(DocumentObject.ConfigItem.TemplateFile))
                DocumentObject.ConfigItem.TemplateFile = curActivePattern;

            Galmeria.Studio.DocCore.DocSettingsManager.SetActivePattern(configName, DocumentObject.ConfigItem.TemplateFile);
            Galmeria.Studio.DocCore.DocSettingsManager.ShowSettings(conf, configName);

            // The pattern left active after the dialog becomes the document's template.
            DocumentObject.ConfigItem.TemplateFile = Galmeria.Studio.DocCore.DocSettingsManager.GetActivePattern(configName);
            if (DocumentObject != null) SetTemplateToChildren(DocumentObject, DocumentObject.ConfigItem.TemplateFile);
            DocumentObject.OnChange();
            // If no pattern was active before, the newly chosen one stays active instead of
            // restoring an empty value.
            if (string.IsNullOrEmpty(curActivePattern))
                curActivePattern = DocumentObject.ConfigItem.TemplateFile;
            Galmeria.Studio.DocCore.DocSettingsManager.SetActivePattern(configName, curActivePattern);
        }

        private void SetTemplateToChildren(object documentObject, string templatePath)
        {
            // The cast throws if the object does not implement ISetDocument. Recursion reaches
            // only documents whose object is a T, so children below a non-T document are not
            // updated.
            Studio.Solution.IDocument doc = ((Studio.Solution.ISetDocument)documentObject).Document;
            foreach (Studio.Tree.IItem item in doc.Children)
            {
                Studio.Solution.IDocument tmpDoc = item as Studio.Solution.IDocument;
                if (tmpDoc != null)
                {
                    T document = tmpDoc.Object as T;
                    if (document != null)
                    {
                        document.ConfigItem.TemplateFile = templatePath;
                        SetTemplateToChildren(document, templatePath);
                    }
                }
            }
        }
    }
}

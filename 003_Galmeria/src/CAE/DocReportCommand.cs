/*
 * Base class for commands that act on an active document whose object is of type T. Do stores the
 * active document and its object in Document and DocumentObject, checks the report pattern, and
 * calls DoImpl only if the check passes. Subclasses should therefore read those two properties
 * instead of querying the studio again. The check requires a non-empty pattern path that loads. If
 * it fails, the user is offered the settings command, and the check runs once more after that
 * command.
 */
using System;
using Galmeria.Studio.DocCore;
using Galmeria.Studio.Core;
using System.IO;
using Galmeria.Studio.Solution;
using System.Collections.Generic;
using Galmeria.Studio.Tree;



namespace Galmeria.CAE
{
    /// <summary>
    /// Базовый класс команд для отчётных документов
    /// </summary>
    public abstract class DocReportCommand<T> : ICommand where T : ReportDocument
    {
        /// <summary>
        /// Выполнение команды.
        /// </summary>
        public abstract void DoImpl();

        /// <summary>
        /// Поддежка этой команды для текущего объекта
        /// </summary>
        public virtual bool Supported => CaeApplication.Studio.ActiveDocument?.Object is T;

        /// <summary>
        /// Доступность этой команды в текущий момент.
        /// </summary>
        public virtual bool Enabled => Supported;

        /// <summary>
        /// Параметр для команды.
        /// </summary>
        public virtual object Target
        {
            // Returns null when the active object is not a T, and the setter discards any value it
            // is given.
            get => Enabled ? CaeApplication.Studio.ActiveDocument?.Object as T : null;
            set { }
        }
        public IDocument GetDocument()
        {
            return CaeApplication.Studio.ActiveDocument;
        }

        /// <summary>
        /// Returns null both when there is no active document and when its object is not a T.
        /// </summary>
        public T GetDocumentObject()
        {
            if (GetDocument() == null) return null;

            var doc = GetDocument().Object as T;
            return doc;
        }

        public IDocument Document { get; set; }
        public T DocumentObject { get; set; }

        /// <summary>
        /// The two captures must run before the check, because CheckReportPatternCore and
        /// GetPattern read these properties.
        /// </summary>
        public virtual void Do()
        {
            Document = GetDocument();
            DocumentObject = GetDocumentObject();

            if (!CheckReportPattern()) return;

            DoImpl();
        }

        /// <summary>
        /// Проверяет шаблон отчёта; при ошибке предлагает открыть настройку шаблонов
        /// </summary>
        protected virtual bool CheckReportPattern()
        {
            // Because of the short-circuit, the dialog appears only when the core check fails.
            return CheckReportPatternCore() || HandleWrongDocPattern();
        }

        /// <summary>
        /// Проверяет, что файл шаблона задан и загружается
        /// </summary>        
        private bool CheckReportPatternCore()
        {
            // Document or DocumentObject is null when there is no active document or its object is
            // not a T.
            if (Document == null || DocumentObject == null)
                return false;

            var patternPath = GetPattern();
            if (string.IsNullOrEmpty(patternPath))
                return false;

            var pattern = DocPattern.Load(patternPath);
            return pattern != null;
        }


        private bool HandleWrongDocPattern()
        {
            // Ошибка
            var dlgResult = GalvaRio.Utils.MessageBox.Show($"Активный шаблон не найден или поврежден.{Environment.NewLine}Открыть окно настройки шаблонов?", "Ошибка", Utils.BvMessageBoxButton.YesNo, Utils.BvMessageBoxImage.Information);

            //Открывается окно настроек
            if (dlgResult == Utils.BvDialogResult.Yes)
            {
                // The settings command runs on its own. The recheck afterwards still uses the
                // Document and DocumentObject captured in Do, so it sees any template the settings
                // command wrote for that same object.
                var reportSettingsCommand = Activator.CreateInstance(typeof(DocReportSettingsCommand<T>)) as DocReportSettingsCommand<T>;

                reportSettingsCommand.Do();

                //повторная проверка шаблона.
                return CheckReportPatternCore();
            }

            return false;
        }

        /// <summary>
        /// Requires DocumentObject to be non-null. CheckReportPatternCore calls this only after its
        /// null check.
        /// </summary>
        protected string GetPattern()
        {
            var doc = DocumentObject;
            var patternPath = doc.GetPatternString();

            return patternPath;
        }

        protected DocPattern GetUpdatePattern()
        {
            var patternPath = GetPattern();

            var updatePattern = DocPattern.Load(patternPath);
            return updatePattern;
        }

        /// <summary>
        /// Works depth-first, so each child's descendants close before the child itself. The passed
        /// document stays open.
        /// </summary>
        protected void CloseAllDocument(IDocument document)
        {
            foreach (IDocument child in document.Children)
            {
                CloseAllDocument(child);
                child.Close();
            }
        }

        /// <summary>
        /// The created object must be a ReportDocument, because ConfigItem is set on the result of
        /// the cast.
        /// </summary>
        protected IDocument CreateChild(IDocumentType type, IDocument document, Config configItem)
        {
            var docSpec = (IDocument)type.Create();
            docSpec.Create();
            document.Children.Add(docSpec);
            (docSpec.Object as ReportDocument).ConfigItem = configItem;
            return docSpec;
        }
    }
}

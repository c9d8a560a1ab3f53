using System.Windows.Forms;
using Galmeria.Studio.Attributes;
using Galmeria.Studio.DocCore;
using Galmeria.Studio.Solution;

namespace Galmeria.CAE.Report
{
    /// <summary>
    /// The Studio's view of a report document (specification, lists, schedules): its records in the document grid,
    /// under the columns of the report's pattern.
    /// </summary>
    [View("Отчет")]
    public class DocReportView : UserControl, IView
    {
        private readonly DataGridDocumentControl _grid = new DataGridDocumentControl();

        public DocReportView()
        {
            _grid.Dock = DockStyle.Fill;
            Controls.Add(_grid);
        }

        public IDocument Document { get; private set; }

        public Control Control
        {
            get { return this; }
        }

        public bool IsOpen { get; set; }

        public void Create(IDocument document)
        {
            Document = document;
            var setDocument = document.Object as ISetDocument;
            if (setDocument != null)
                setDocument.SetDocument(document);
            Update();
        }

        public void OnActivate()
        {
        }

        /// <summary>Shows the report's records again (after the report was built or changed).</summary>
        public new void Update()
        {
            var report = Document == null ? null : Document.Object as ReportDocument;
            if (report == null || report.Report == null || report.Report.Pattern == null)
                return;
            _grid.SetData(report.Report.Pattern.Document, report.Report.DocRecords);
        }
    }
}

using Galmeria.Studio.Forms;

namespace Galmeria.CAE.Report.UgoList
{
    sealed partial class UgoListView : System.Windows.Forms.UserControl, Galmeria.Studio.Solution.IView
    {
        #region .IView

        /// <summary>
        /// Получить документ отчета
        /// </summary>
        public Galmeria.Studio.Solution.IDocument Document { get; private set; }

        /// <summary>
        /// Получить Control для отображения из IView
        /// </summary>
        public System.Windows.Forms.Control Control { get { return this; } }

        public bool IsOpen { get; set; }

        /// <summary>
        /// Конструктор представления
        /// </summary>
        /// <param name="document">Документ отчета</param>
        public void Create(Galmeria.Studio.Solution.IDocument document)
        {
            // Stored as given, with no null check.
            Document = document;
        }
       
        /// <summary>
        /// Перед активацией
        /// </summary>
        public void OnActivate()
        {
        }
        #endregion

        #region C-tor
        /// <summary>
        /// Public Constructor
        /// </summary>
        public UgoListView()
        {
            // Must run before any use of _treeControl, which it creates.
            InitializeComponent();

        }
        #endregion

        #region .IView

        /// <summary>
        /// Update the UI control.
        /// </summary>
        void Studio.Solution.IView.Update()
        {
            // Unqualified Update resolves to Control.Update, not to this explicit interface
            // member, so there is no recursion; it only repaints already invalidated areas and
            // does not reload the tree.
            Update();
        }

        #endregion
    }
}

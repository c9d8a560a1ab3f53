/*
 * Lets the user pick one file from a flat list of names. SetData fills the tree with one root item
 * per file and preselects the first one. The selection handler records the chosen file item and
 * enables the choose button, which starts disabled. The choose button or a double-click closes the
 * dialog with OK, and the cancel button closes it with Cancel. After the dialog returns, the
 * caller reads SelectedFileName, which is the text of the last recorded item or null.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Galmeria.Platform;
using Galmeria.Studio.Tree;

namespace Galmeria.CAE.Report
{
    /// <summary>
    /// Форма выбора файла шаблона для документа
    /// </summary>
    internal partial class TemplateSelectionForm : Form
    {
        #region Класс FileWrp
        /// <summary>
        /// Tree item for one file: its text is the file string exactly as passed in, and its icon
        /// depends only on the file type shared by the whole list.
        /// </summary>
        private sealed class FileWrp : ItemComposite
        {
            public FileWrp(string fileName, ReportDocument.FileTypeEnum fileType)
            {
                Text = fileName;
                // DWG gets the text-file image; every other type gets the Word image.
                Image = fileType == ReportDocument.FileTypeEnum.DWG ? Images.TextFile : Images.WordFile;
            }
        }
        #endregion

        #region Поля
        /// <summary>
        /// Last file item taken from the tree by the selection handler or by a double-click;
        /// SelectedFileName reads its text.
        /// </summary>
        private FileWrp _selectedItem;
        #endregion

        #region Конструкторы
        /// <summary>
        /// Конструктор
        /// </summary>
        public TemplateSelectionForm()
        {
            InitializeComponent();
        }
        #endregion

        #region Методы
        /// <summary>
        /// Входные данные
        /// </summary>
        /// <param name="files">Директории со файлами</param>
        /// <param name="fileType">Типы файлов</param>
        public void SetData(List<string> files, ReportDocument.FileTypeEnum fileType)
        {
            // Clearing first lets SetData be called again without keeping items from an earlier
            // call.
            _treeControl.ClearTree();
            files.ForEach(file =>
                              {
                                  var item = new FileWrp(file, fileType);
                                  _treeControl.AddRoot(item);
                              });

            // Preselects the first file so a non-empty list opens with a choice; an empty list
            // selects nothing.
            if (_treeControl.RootList.Count != 0)
                _treeControl.SelectedItem = _treeControl.RootList[0];
        }
        #endregion

        #region Обработчики событий

        private void _treeControl_SelectedItemChanged(object sender, System.EventArgs e)
        {
            // For a selection that is not a file item the cast gives null, so SelectedFileName
            // returns null, while the choose button keeps its current state.
            _selectedItem = _treeControl.SelectedItem as FileWrp;
            if (_selectedItem != null)
            {
                _chooseBtn.Enabled = true;
            }
        }

        /// <summary>
        /// Выбранный файл
        /// </summary>
        public string SelectedFileName
        {
            get
            {
                return _selectedItem != null
                           ? _selectedItem.Text
                           : null;
            }
        }

        #region Обработки перемещения по форме и выбороn файла

        /// <summary>
        /// Closing with OK tells the caller to read SelectedFileName.
        /// </summary>
        private void _chooseBtn_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void _cancelBtn_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void _treeControl_DblClick(object sender, System.EventArgs e)
        {
            // A double-click only closes the dialog when a file item is selected; otherwise it
            // stays open.
            var selectedItem = _treeControl.SelectedItem as FileWrp;
            if (selectedItem == null)
            {
                return;
            }

            _selectedItem = selectedItem;
            DialogResult = DialogResult.OK;
            Close();
        }
        #endregion
        #endregion
    }
}

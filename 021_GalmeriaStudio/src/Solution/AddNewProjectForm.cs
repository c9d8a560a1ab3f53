/*
 * Dialog for creating a new project in the current workspace from a chosen project type, name and
 * folder. The constructor fills the name and folder combo boxes from saved history and sets the
 * folder to the workspace's directory. It then selects the last used project type. While the user
 * leaves the generated name untouched, changing the type or folder replaces it with a new
 * suggestion. The OK button, a double-click in the type list and Enter all run one handler. That
 * handler builds the project path, asks the workspace to add the project and records history.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Galmeria.Studio.Forms;
using Galmeria.Studio.Tree;
using Galmeria.Studio.Utils;

namespace Galmeria.Studio.Solution
{
    public class AddNewProjectForm : Form
    {
        #region Private Constants

        /// <summary>
        /// Maximum number of entries kept in each history list, passed to every History.Add call.
        /// </summary>
        private const int _historySize = 8;
        private const int _toolTipDuration = 2000;

        #endregion

        #region Private Fields

        private System.ComponentModel.IContainer components;
        private Button _browse;
        private TableLayoutPanel _layout;
        private Panel _typesPanel;
        private Galmeria.Studio.Forms.ListControl _typesList;
        private Splitter _bottomSplitter;
        private TextBox _typeDescriptionBox;
        private Label _nameLabel;
        private Label _directoryLabel;
        private Buttons _buttons;
        private ComboBox _nameBox;
        private ComboBox _directoryBox;
        /// <summary>
        /// Last name generated by UpdateNameBox; when the name box still equals it, the user has
        /// not typed a name of their own.
        /// </summary>
        private string _defaultName = string.Empty;
        /// <summary>
        /// Folder the dialog starts with; a folder is only added to history when it differs from
        /// this one.
        /// </summary>
        private string _workspaceDirectory = string.Empty;

        #endregion

        #region Public Constructors

        public AddNewProjectForm()
        {
            InitializeComponent();
            // History keys join the form name and the control name, so each combo box and the type
            // list keep separate lists.
            _nameBox.Items.AddRange(History.Load(Name + _nameBox.Name));
            _directoryBox.Items.AddRange(History.Load(Name + _directoryBox.Name));
            // The folder is set before a type is selected, so a name generated on selection is
            // based on this folder.
            _directoryBox.Text = _workspaceDirectory = Path.GetDirectoryName(WorkspaceExtension.Workspace.Path);
            // Keeps the workspace's own item type out of the list of project types offered.
            _typesList.Filter = IsProjectType;
            _typesList.Items = WorkspaceExtension.ProjectTypes.Children;
            IItem item = null;
            string[] typeNames = History.Load(Name + _typesList.Name);
            if (typeNames.Length > 0)
                item = WorkspaceExtension.ProjectTypes.Children[typeNames[0]];
            // If no type was stored, or the stored name is not found, this takes index 1 when
            // there are two or more types and index 0 otherwise; with three types, the second one
            // is selected.
            item ??= WorkspaceExtension.ProjectTypes.Children[WorkspaceExtension.ProjectTypes.Children.Count > 1 ? 1 : 0];
            _typesList.SelectedItem = item;
            Galmeria.Studio.Forms.ListView view = new Galmeria.Studio.Forms.ListView(_typesList);
            view.Initialize();
        }

        #endregion

        #region Private Members

        private bool IsProjectType(IItem item)
        {
            return item != WorkspaceExtension.Workspace.ItemType;
        }

        private void _typesList_SelectedItemChanged(object sender, EventArgs e)
        {
            UpdateNameBox();
        }

        private void UpdateNameBox()
        {
            // The name is regenerated only while it is still the default. If the user typed
            // "Demo", a later change of type or folder leaves "Demo" in place.
            if (_defaultName == _nameBox.Text && _typesList.SelectedItem != null)
                _nameBox.Text = _defaultName = IO.GetNewFileName(_directoryBox.Text, _typesList.SelectedItem.Text, null);
        }

        private void _nameBox_TextChanged(object sender, EventArgs e)
        {
        }

        private void _nameBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Character 8 is Backspace; it is let through so editing still works.
            if (e.KeyChar == 8)
                return;
            if (IO.IsInvalidFileNameChar(e.KeyChar))
            {
                ShowErrorToolTip(_nameBox);
                e.Handled = true;
            }
        }

        private void _directoryBox_TextChanged(object sender, EventArgs e)
        {
            UpdateNameBox();
        }

        private void _directoryBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 8)
                return;
            if (IO.IsInvalidPathChar(e.KeyChar))
            {
                ShowErrorToolTip(_directoryBox);
                e.Handled = true;
            }
        }

        private void _browse_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            dlg.ShowNewFolderButton = true;
            if (dlg.ShowDialog() != DialogResult.OK)
                return;
            _directoryBox.Text = dlg.SelectedPath;
        }

        /// <summary>
        /// Any exception shows a message box and sets Cancel, so the dialog stays open for
        /// correction.
        /// </summary>
        private void _buttons_OK(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(_nameBox.Text))
                    throw new Exception("Введите имя файла");
                var type = _typesList.SelectedItem as IPrjType;
                // Each project gets its own subfolder named after it: folder C:\Work and name Demo
                // give C:\Work\Demo\Demo.csp.
                string path = Path.Combine(Path.Combine(_directoryBox.Text, _nameBox.Text), _nameBox.Text + ".csp");
                IProject project = WorkspaceExtension.Workspace.AddNew(type, path, true, null);
                // When no project comes back, history is left unchanged and Cancel is not set.
                if (project == null)
                    return;
                History.Add(Name + _typesList.Name, _typesList.SelectedItem.Name, _historySize);
                // Only names and folders the user picked themselves are saved, so generated
                // defaults do not fill the history.
                if (_nameBox.Text != _defaultName)
                    History.Add(Name + _nameBox.Name, _nameBox.Text, _historySize);
                if (_directoryBox.Text != _workspaceDirectory)
                    History.Add(Name + _directoryBox.Name, _directoryBox.Text, _historySize);
            }
            catch (PathTooLongException ex)
            {
                ShowErrorMessage(this, ex.Message);
                e.Cancel = true;
            }
            catch (Exception ex)
            {
                ShowErrorMessage(this, ex.Message);
                e.Cancel = true;
            }
        }

        private void ShowErrorToolTip(Control control)
        {
            // The popup is anchored at the control's horizontal centre, 2 pixels below its bottom
            // edge, in screen coordinates.
            System.Drawing.Point loc = control.PointToScreen(new System.Drawing.Point(control.Width / 2, control.Height + 2));
            Help.ShowPopup(control, IO.InvalidFileNameErrorMessage, loc);
        }

        private void ShowErrorMessage(Control control, string msg)
        {
            MessageBox.Show(control, msg, "Ошибка создания проекта", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }


        private void _typesList_ListView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Reuses the OK handler with its own CancelEventArgs and closes the dialog with OK
            // only if that handler did not cancel.
            var cancel = new System.ComponentModel.CancelEventArgs();
            _buttons_OK(sender, cancel);
            if (!cancel.Cancel)
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private void _typesList_ListView_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the type list accepts the dialog the same way a double-click does.
            if (e.KeyCode == Keys.Return)
            {
                var cancel = new System.ComponentModel.CancelEventArgs();
                _buttons_OK(sender, cancel);
                if (!cancel.Cancel)
                {
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
            }
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Disposes the designer's component container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components is not null) 
                components.Dispose();

            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// The types panel spans all three columns of the first table row. The name and folder rows
        /// below it are laid out as label, box and, for the folder only, the browse button.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            _browse = new();
            _layout = new();
            _typesPanel = new();
            _typesList = new();
            _bottomSplitter = new();
            _typeDescriptionBox = new();
            _nameLabel = new();
            _directoryLabel = new();
            _nameBox = new();
            _directoryBox = new();
            _buttons = new();
            _layout.SuspendLayout();
            _typesPanel.SuspendLayout();
            SuspendLayout();
            // 
            // _browse
            // 
            _browse.FlatStyle = FlatStyle.System;
            _browse.Location = new System.Drawing.Point(554, 331);
            _browse.Margin = new Padding(3, 2, 3, 0);
            _browse.Name = "_browse";
            _browse.Size = new System.Drawing.Size(75, 23);
            _browse.TabIndex = 5;
            _browse.Text = "Обзор...";
            _browse.UseVisualStyleBackColor = true;
            _browse.Click += new EventHandler(_browse_Click);
            // 
            // _layout
            // 
            _layout.ColumnCount = 3;
            _layout.ColumnStyles.Add(new ColumnStyle());
            _layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            _layout.ColumnStyles.Add(new ColumnStyle());
            _layout.Controls.Add(_typesPanel, 0, 0);
            _layout.Controls.Add(_nameLabel, 0, 1);
            _layout.Controls.Add(_directoryLabel, 0, 2);
            _layout.Controls.Add(_nameBox, 1, 1);
            _layout.Controls.Add(_directoryBox, 1, 2);
            _layout.Controls.Add(_browse, 2, 2);
            _layout.Dock = DockStyle.Fill;
            _layout.Location = new System.Drawing.Point(0, 0);
            _layout.Name = "_layout";
            _layout.RowCount = 3;
            _layout.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            _layout.RowStyles.Add(new RowStyle());
            _layout.RowStyles.Add(new RowStyle());
            _layout.Size = new System.Drawing.Size(632, 356);
            _layout.TabIndex = 9;
            // 
            // _typesPanel
            // 
            _layout.SetColumnSpan(_typesPanel, 3);
            _typesPanel.Controls.Add(_typesList);
            _typesPanel.Controls.Add(_bottomSplitter);
            _typesPanel.Controls.Add(_typeDescriptionBox);
            _typesPanel.Dock = DockStyle.Fill;
            _typesPanel.Location = new System.Drawing.Point(3, 3);
            _typesPanel.MinimumSize = new System.Drawing.Size(300, 120);
            _typesPanel.Name = "_typesPanel";
            _typesPanel.Size = new System.Drawing.Size(626, 296);
            _typesPanel.TabIndex = 0;
            // 
            // _typesList
            // 
            _typesList.Dock = DockStyle.Fill;
            _typesList.Filter = null;
            _typesList.ListView.Dock = DockStyle.Fill;
            _typesList.ListView.HideSelection = false;
            _typesList.ListView.Location = new System.Drawing.Point(0, 0);
            _typesList.ListView.MultiSelect = false;
            _typesList.ListView.Name = "_listView";
            _typesList.ListView.ShowGroups = false;
            _typesList.ListView.ShowItemToolTips = true;
            _typesList.ListView.Size = new System.Drawing.Size(626, 273);
            _typesList.ListView.Sorting = SortOrder.Ascending;
            _typesList.ListView.TabIndex = 1;
            _typesList.ListView.UseCompatibleStateImageBehavior = false;
            _typesList.ListView.MouseDoubleClick += new MouseEventHandler(_typesList_ListView_MouseDoubleClick);
            _typesList.ListView.KeyDown += new KeyEventHandler(_typesList_ListView_KeyDown);
            _typesList.Location = new System.Drawing.Point(0, 0);
            _typesList.Name = "_typesList";
            _typesList.ShowGroups = false;
            _typesList.ShowImages = true;
            _typesList.Size = new System.Drawing.Size(626, 273);
            _typesList.Sorting = SortOrder.Ascending;
            _typesList.TabIndex = 2;
            _typesList.SelectedItemChanged += new EventHandler(_typesList_SelectedItemChanged);
            // 
            // _bottomSplitter
            // 
            _bottomSplitter.Dock = DockStyle.Bottom;
            _bottomSplitter.Location = new System.Drawing.Point(0, 273);
            _bottomSplitter.MinExtra = 100;
            _bottomSplitter.MinSize = 20;
            _bottomSplitter.Name = "_bottomSplitter";
            _bottomSplitter.Size = new System.Drawing.Size(626, 3);
            _bottomSplitter.TabIndex = 7;
            _bottomSplitter.TabStop = false;
            // 
            // _typeDescriptionBox
            // 
            _typeDescriptionBox.Dock = DockStyle.Bottom;
            _typeDescriptionBox.Location = new System.Drawing.Point(0, 276);
            _typeDescriptionBox.Multiline = true;
            _typeDescriptionBox.Name = "_typeDescriptionBox";
            _typeDescriptionBox.ReadOnly = true;
            _typeDescriptionBox.Size = new System.Drawing.Size(626, 20);
            _typeDescriptionBox.TabIndex = 0;
            _typeDescriptionBox.TabStop = false;
            // 
            // _nameLabel
            // 
            _nameLabel.AutoSize = true;
            _nameLabel.Dock = DockStyle.Fill;
            _nameLabel.Location = new System.Drawing.Point(3, 302);
            _nameLabel.Name = "_nameLabel";
            _nameLabel.Size = new System.Drawing.Size(60, 27);
            _nameLabel.TabIndex = 1;
            _nameLabel.Text = "Название:";
            _nameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _directoryLabel
            // 
            _directoryLabel.AutoSize = true;
            _directoryLabel.Dock = DockStyle.Fill;
            _directoryLabel.Location = new System.Drawing.Point(3, 329);
            _directoryLabel.Name = "_directoryLabel";
            _directoryLabel.Size = new System.Drawing.Size(60, 27);
            _directoryLabel.TabIndex = 2;
            _directoryLabel.Text = "Папка:";
            _directoryLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _nameBox
            // 
            _nameBox.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            _nameBox.AutoCompleteSource = AutoCompleteSource.ListItems;
            _nameBox.Dock = DockStyle.Fill;
            _nameBox.FlatStyle = FlatStyle.System;
            _nameBox.Location = new System.Drawing.Point(69, 305);
            _nameBox.Name = "_nameBox";
            _nameBox.Size = new System.Drawing.Size(479, 21);
            _nameBox.TabIndex = 3;
            _nameBox.KeyPress += new KeyPressEventHandler(_nameBox_KeyPress);
            _nameBox.TextChanged += new EventHandler(_nameBox_TextChanged);
            // 
            // _directoryBox
            // 
            _directoryBox.AutoCompleteMode = AutoCompleteMode.Suggest;
            _directoryBox.AutoCompleteSource = AutoCompleteSource.FileSystemDirectories;
            _directoryBox.Dock = DockStyle.Fill;
            _directoryBox.FlatStyle = FlatStyle.System;
            _directoryBox.Location = new System.Drawing.Point(69, 332);
            _directoryBox.Name = "_directoryBox";
            _directoryBox.Size = new System.Drawing.Size(479, 21);
            _directoryBox.TabIndex = 4;
            _directoryBox.KeyPress += new KeyPressEventHandler(_directoryBox_KeyPress);
            _directoryBox.TextChanged += new EventHandler(_directoryBox_TextChanged);
            // 
            // _buttons
            // 
            _buttons.AskSaveOnFormClose = false;
            _buttons.ButtonsFlags = ButtonsFlags.Cancel | ButtonsFlags.OK;
            _buttons.Dock = DockStyle.Bottom;
            _buttons.Location = new System.Drawing.Point(0, 356);
            _buttons.Name = "_buttons";
            _buttons.Size = new System.Drawing.Size(632, 30);
            _buttons.TabIndex = 10;
            _buttons.OK += new System.ComponentModel.CancelEventHandler(_buttons_OK);
            // 
            // AddNewProjectForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(632, 386);
            Controls.Add(_layout);
            Controls.Add(_buttons);
            Name = "AddNewProjectForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Создание нового проекта";
            _layout.ResumeLayout(false);
            _layout.PerformLayout();
            _typesPanel.ResumeLayout(false);
            _typesPanel.PerformLayout();
            ResumeLayout(false);

        }

        #endregion
    }
}

/*
 * A dialog that collects a project type, name, folder, workspace choice and database option, and
 * then creates a workspace, a project, or both. The constructor restores earlier entries from
 * History, using the form name plus the control name as the key. It then picks the starting type
 * and sets which controls are enabled. Only after that does it subscribe the change handlers, so
 * the values it assigns at start-up do not fire them. Those handlers keep the project name,
 * workspace name, directory and summary label in step, and record path errors in the
 * ErrorProvider, which decides whether OK is enabled. The OK handler, also reached through ForceOk
 * from Enter or a double-click, creates the items, cancels closing on any failure and saves
 * history only after success.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.ComponentModel;
using System.Drawing;
using Galmeria.Studio.Forms;
using Galmeria.Studio.Tree;
using Galmeria.Studio.Utils;
using Galmeria.Studio.Commands;

namespace Galmeria.Studio.Solution
{
    internal class NewProjectForm : Form
    {
        /// <summary>
        /// Limit passed to History.Add for every list-style entry; the default-database flag passes
        /// 1 instead, so only its latest value is kept.
        /// </summary>
        private const int _historySize = 8;
        private const int _toolTipDuration = 2000;
        private IContainer components;
        private System.Windows.Forms.TableLayoutPanel _layout;
        private System.Windows.Forms.Panel _typesPanel;
        private System.Windows.Forms.Splitter _bottomSplitter;
        private System.Windows.Forms.TextBox _typeDescriptionBox;
        private System.Windows.Forms.Label _nameLabel;
        private System.Windows.Forms.Label _directoryLabel;
        private System.Windows.Forms.ComboBox _nameBox;
        private System.Windows.Forms.ComboBox _directoryBox;
        private System.Windows.Forms.Label _workspaceLabel;
        private System.Windows.Forms.Label _workspaceNameLabel;
        private System.Windows.Forms.ComboBox _workspaceNameBox;
        private System.Windows.Forms.CheckBox _createWorkspaceDirectory;
        private System.Windows.Forms.ComboBox _workspaceAction;
        private System.Windows.Forms.Label _commentLabel;
        private Galmeria.Studio.Forms.ListControl _typesList;
        private Buttons _buttons;
        private ErrorProvider _errorProvider;
        private Button _browse;
        private ComboBox _dbPathBox;
        private Button _browseDbPath;
        private CheckBox _isDefaultDb;
        private Label _dbPathLabel;
        /// <summary>
        /// Last name produced by UpdateNameBox; while _nameBox still shows it, the name is
        /// regenerated on type or directory changes, and on OK it is not written to history.
        /// </summary>
        private string _defaultName = "";
        /// <summary>
        /// Workspace name the user typed, stashed when the workspace name box is disabled and put
        /// back when it is enabled again.
        /// </summary>
        private string _workspaceName = "";
        /// <summary>
        /// Holds whichever directory is not currently shown, for swapping on workspace action
        /// changes: user folder D with workspace folder W gives box=W, field=D after choosing
        /// "add", then box=D, field=W after choosing "create".
        /// </summary>
        private string _directory = "";
        /// <summary>
        /// Folder of the open workspace file, set the first time "add" is chosen; OK skips saving
        /// the directory to history when the box still equals it.
        /// </summary>
        private string _workspaceDirectory = "";
        /// <summary>
        /// Action index in use before choosing the workspace type forced index 0, restored when a
        /// project type is chosen again.
        /// </summary>
        private int _workspaceActionIndex;
        /// <summary>
        /// Format template taken from the label's initial text, with {0} for the type text and {1}
        /// for the full target path; it is kept here because the label text is overwritten.
        /// </summary>
        private string _comment;

        public NewProjectForm()
        {
            InitializeComponent();
            _comment = _commentLabel.Text;
            // History keys join the form's Name with the control's Name, and both are assigned in
            // InitializeComponent, so it must run before any Load call.
            _nameBox.Items.AddRange(History.Load(Name + _nameBox.Name));
            _directoryBox.Items.AddRange(History.Load(Name + _directoryBox.Name));

            // With no stored folders the user's Personal folder is used; otherwise the first
            // stored entry is selected.
            if (_directoryBox.Items.Count == 0)
                _directoryBox.Text = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            else
                _directoryBox.SelectedIndex = 0;

            _workspaceNameBox.Items.AddRange(History.Load(Name + _workspaceNameBox.Name));
            _dbPathBox.Items.AddRange(History.Load(Name + _dbPathBox.Name));
            LoadIsDefaultDbFromHistory();

            IItem defaultType = null;
            var historyDefaultType = History.Load(Name + _typesList.Name);

            // History stores the type's Name, which is looked up here; if nothing is stored or the
            // lookup yields null, the fallback below applies.
            if (historyDefaultType.Length > 0)
                defaultType = WorkspaceExtension.ProjectTypes.Children[historyDefaultType[0]];
            if (defaultType == null)
                defaultType = WorkspaceExtension.ProjectTypes.Children[WorkspaceExtension.ProjectTypes.Children.Count > 1 ? 1 : 0]; // exclude workspace

            _typesList.Filter = IsProjectType;
            _typesList.Items = WorkspaceExtension.ProjectTypes.Children;
            _typesList.SelectedItem = defaultType;
            // Both the combo box and the remembered index start at 0, which means creating a new
            // workspace.
            _workspaceAction.SelectedIndex = _workspaceActionIndex = 0;

            // The action stays disabled with no open workspace, or with an open workspace that
            // already holds projects; choosing a project type later re-enables it whenever a
            // workspace is open.
            if (!WorkspaceExtension.Workspace.IsOpened)
                _workspaceAction.Enabled = false;
            if (WorkspaceExtension.Workspace.IsOpened && WorkspaceExtension.Workspace.Projects.Count > 0)
                _workspaceAction.Enabled = false;

            // These calls run before the handlers below are attached, so the Text values they set
            // do not trigger validation or swapping.
            UpdateNameBox();
            UpdateWorkspaceBox();
            UpdateComment();
            UpdateDbBox();
            _typesList.SelectedItemChanged += _typesList_SelectedItemChanged;
            _nameBox.KeyPress += _nameBox_KeyPress;
            _nameBox.TextChanged += _nameBox_TextChanged;
            _directoryBox.KeyPress += _directoryBox_KeyPress;
            _directoryBox.TextChanged += _directoryBox_TextChanged;
            _workspaceNameBox.KeyPress += _workspaceNameBox_KeyPress;
            _workspaceNameBox.TextChanged += _workspaceNameBox_TextChanged;
            _createWorkspaceDirectory.CheckedChanged += _createWorkspaceDirectory_CheckedChanged;
            _workspaceAction.SelectedIndexChanged += _workspaceAction_SelectedIndexChanged;
            _dbPathBox.KeyPress += _dbPathBox_KeyPress;
            _dbPathBox.TextChanged += _dbPathBox_TextChanged;
            var controller = new Galmeria.Studio.Forms.ListView(_typesList);
            controller.Initialize();
        }

        /// <summary>
        /// Пробует загрузить значение состояния чекбокса о базе данных из истории
        /// </summary>
        private void LoadIsDefaultDbFromHistory()
        {
            // The flag was stored as bool.ToString(), so it is compared with true.ToString(); when
            // nothing is stored, the designer default (checked) remains.
            var defaultDb = History.Load(Name + _isDefaultDb.Name);
            if (defaultDb.Length == 0)
                return;
            _isDefaultDb.Checked = (defaultDb[0] == true.ToString());
        }

        /// <summary>
        /// Filter for the type list that hides the workspace item type, so the list shows only
        /// project types.
        /// </summary>
        private bool IsProjectType(IItem item)
        {
            return item != WorkspaceExtension.Workspace.ItemType;
        }

        private void _typesList_SelectedItemChanged(object sender, EventArgs e)
        {
            UpdateNameBox();
            _typeDescriptionBox.Text = _typesList.SelectedItem.Description;

            // The workspace-only type forces "create new workspace" and disables every workspace
            // control, remembering the previous action so it can be restored.
            if (_typesList.SelectedItem == WorkspaceExtension.Workspace.ItemType)
            {
                _workspaceActionIndex = _workspaceAction.SelectedIndex;
                _workspaceAction.SelectedIndex = 0; // create workspace
                _workspaceAction.Enabled = _workspaceNameBox.Enabled
                    = _workspaceNameLabel.Enabled = _createWorkspaceDirectory.Enabled = false;
            }
            else
            {
                if (WorkspaceExtension.Workspace.IsOpened)
                {
                    _workspaceAction.Enabled = true;
                    // If the combo box already shows the remembered index, assigning it would
                    // raise no event, so the handler is called directly to restore the directory
                    // and name state.
                    if (_workspaceAction.SelectedIndex == _workspaceActionIndex)
                        _workspaceAction_SelectedIndexChanged(this, EventArgs.Empty);
                    else
                        _workspaceAction.SelectedIndex = _workspaceActionIndex;
                }
                _createWorkspaceDirectory.Enabled = true;
                UpdateWorkspaceBox();
            }

            UpdateComment();
        }

        /// <summary>
        /// The name is replaced only while the user has not edited it; at start both values are "",
        /// so the first call fills in a name from IO.GetNewFileName, based on the directory and the
        /// type text.
        /// </summary>
        private void UpdateNameBox()
        {
            if (_defaultName == _nameBox.Text && _typesList.SelectedItem != null)
                _nameBox.Text = _defaultName = IO.GetNewFileName(_directoryBox.Text, _typesList.SelectedItem.Text, null);
        }

        private void _browse_Click(object sender, EventArgs e)
        {
            // Cancelling the dialog leaves the folder unchanged; assigning Text raises
            // _directoryBox_TextChanged, which validates the new path.
            var dialog = new FolderBrowserDialog();
            dialog.ShowNewFolderButton = true;
            if (dialog.ShowDialog() != DialogResult.OK)
                return;

            _directoryBox.Text = dialog.SelectedPath;
        }

        private void _createWorkspaceDirectory_CheckedChanged(object sender, EventArgs e)
        {
            UpdateWorkspaceBox();
            UpdateComment();
        }

        /// <summary>
        /// When the checkbox is checked, the box is enabled and the stashed name restored. When it
        /// is unchecked, an edited name is stashed (only while the box is enabled, so a mirrored
        /// project name is never stashed) and the box mirrors the project name.
        /// </summary>
        private void UpdateWorkspaceBox()
        {
            if (_createWorkspaceDirectory.Checked)
            {
                _workspaceNameBox.Enabled = _workspaceNameLabel.Enabled = true;
                if (_workspaceName != "")
                    _workspaceNameBox.Text = _workspaceName;
            }
            else
            {
                if (_workspaceNameBox.Enabled)
                    _workspaceName = _workspaceNameBox.Text;
                _workspaceNameBox.Enabled = _workspaceNameLabel.Enabled = false;
                _workspaceNameBox.Text = _nameBox.Text;
            }
        }

        /// <summary>
        /// Applies the same enabled states as _isDefaultDb_CheckedChanged, and also fills the path
        /// from the first stored history entry, whatever the checkbox state.
        /// </summary>
        private void UpdateDbBox()
        {
            if (_isDefaultDb.Checked)
            {
                _dbPathBox.Enabled = false;
                _browseDbPath.Enabled = false;
                _dbPathLabel.Enabled = false;
            }
            else
            {
                _dbPathBox.Enabled = true;
                _browseDbPath.Enabled = true;
                _dbPathLabel.Enabled = true;
            }

            if (_dbPathBox.Items.Count != 0)
                _dbPathBox.Text = _dbPathBox.Items[0].ToString();
        }

        private void _workspaceAction_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Creating a new workspace re-enables the folder checkbox and swaps the user's own
            // folder back into the directory box.
            if (_workspaceAction.SelectedIndex == 0) // create new workspace
            {
                _createWorkspaceDirectory.Enabled = true;
                UpdateWorkspaceBox();
                if (_directory != "")
                {
                    var currentDirectoryBox = _directoryBox.Text;
                    _directoryBox.Text = _directory;
                    _directory = currentDirectoryBox;
                }
            }
            else // add to current workspace
            {
                // When adding to the current workspace, the typed workspace name is stashed, the
                // open workspace's name is shown, and the directory box is switched to the
                // workspace file's folder.
                if (_workspaceNameBox.Enabled)
                    _workspaceName = _workspaceNameBox.Text;
                _workspaceNameBox.Enabled = _workspaceNameLabel.Enabled = false;
                _workspaceNameBox.Text = WorkspaceExtension.Workspace.Name;
                _createWorkspaceDirectory.Enabled = false;
                var oldDirectoryBox = _directoryBox.Text;
                if (_directory == "")
                    _directory = _workspaceDirectory = Path.GetDirectoryName(WorkspaceExtension.Workspace.Path);
                _directoryBox.Text = _directory;
                _directory = oldDirectoryBox;
            }
            UpdateComment();
        }

        private void _nameBox_TextChanged(object sender, EventArgs e)
        {
            // The project name is validated and copied into the workspace name only while it also
            // serves as the workspace name, that is, a new workspace without its own folder.
            if (_workspaceAction.SelectedIndex == 0 && !_createWorkspaceDirectory.Checked)
            {
                if (IO.IsInvalidFileName(_nameBox.Text))
                    _errorProvider.SetError(_nameBox, IO.InvalidFileNameErrorMessage);
                else
                    _errorProvider.SetError(_nameBox, null);

                CheckErrors();
                _workspaceNameBox.Text = _nameBox.Text;
            }
            UpdateComment();
        }

        /// <summary>
        /// Устанавливает ошибку или удаляет ошибку в зависимости от того есть ли ошибки в пути
        /// </summary>
        /// <param name="control">проверяемый ControlComboBox</param>
        private void SetErrorIfExist(ComboBox control)
        {
            // The second branch rejects text made only of slashes, such as "//" or "\/", as an
            // empty name; "", a single "\" and a single "/" all pass.
            if (IO.IsInvalidPath(control.Text))
                _errorProvider.SetError(control, IO.InvalidFileNameErrorMessage);
            else if (control.Text != "" && control.Text != @"\" && control.Text != "/" &&
                     control.Text.Replace(@"/", "").Replace(@"\", "") == "")
                _errorProvider.SetError(control, "Имя не должно быть пустым");
            else
                _errorProvider.SetError(control, null);
        }

        /// <summary>
        /// Validation runs first; if any box has an error, the name and summary are not refreshed,
        /// so they never work from a bad path.
        /// </summary>
        private void _directoryBox_TextChanged(object sender, EventArgs e)
        {
            SetErrorIfExist(_directoryBox);
            CheckErrors();

            if (InvalidPath())
                return;

            UpdateNameBox();
            UpdateComment();
        }

        /// <summary>
        /// Проверяет содержат ли текстовые боксы некорректный путь
        /// </summary>
        private bool InvalidPath() =>
            !string.IsNullOrEmpty(_errorProvider.GetError(_directoryBox)) ||
            !string.IsNullOrEmpty(_errorProvider.GetError(_nameBox)) ||
            !string.IsNullOrEmpty(_errorProvider.GetError(_dbPathBox));
        
        /// <summary>
        /// Делает кнопку ОК недоступной если есть ошибка в пути к устанавливаемому боксу
        /// </summary>
        private void CheckErrors()
        {
            // OK is enabled only when the directory, name and database path boxes all have no
            // recorded error.
            if (InvalidPath())
                _buttons.ButtonOK.Enabled = false;
            else
                _buttons.ButtonOK.Enabled = true;
        }

        private void _workspaceNameBox_TextChanged(object sender, EventArgs e)
        {
            UpdateComment();
        }

        /// <summary>
        /// For example, folder C:\Work, workspace WS and name P give C:\Work\WS\P when a new
        /// workspace gets its own folder, and C:\Work\P otherwise.
        /// </summary>
        private string GetPath()
        {
            if (_workspaceAction.SelectedIndex == 0 && _createWorkspaceDirectory.Checked)
                return Path.Combine(Path.Combine(_directoryBox.Text, _workspaceNameBox.Text), _nameBox.Text);
            else
                return Path.Combine(_directoryBox.Text, _nameBox.Text);
        }

        private void UpdateComment()
        {
            // Skipped when no type is selected or any path box has an error, since
            // Path.GetFullPath can throw on invalid input; the label keeps its previous text.
            if (_typesList.SelectedItem == null || InvalidPath())
                return;

            _commentLabel.Text =
                string.Format(_comment, _typesList.SelectedItem.Text, Path.GetFullPath(GetPath()));
        }

        private bool CreateProject()
        {
            // The project file goes inside the target folder under the project's name, for example
            // C:\Work\P\P.csp. Declining the overwrite prompt, or AddNew returning null, counts as
            // failure.
            var type = _typesList.SelectedItem as IPrjType;
            var path = Path.Combine(GetPath(), _nameBox.Text + ".csp");
            if (!MessageBoxes.CheckFileOverride(this, path))
                return false;

            var newProject = WorkspaceExtension.Workspace.AddNew(type, path, _isDefaultDb.Checked,
                _dbPathBox.Text);
            return (newProject != null);
        }

        private void _buttons_OK(object sender, CancelEventArgs e)
        {
            try
            {
                // Thrown so that the catch below shows the message and keeps the dialog open.
                if (string.IsNullOrEmpty(_nameBox.Text))
                    throw new Exception("Введите имя файла");

                if (_workspaceAction.SelectedIndex == 0) // create workspace
                {
                    var workspace = WorkspaceExtension.Workspace;
                    // first close current workspace
                    if (workspace.IsOpened) workspace.Close();
                    // If the current workspace is still open after Close, the dialog stays open
                    // and nothing is created.
                    if (workspace.IsOpened)
                    {
                        e.Cancel = true;
                        return;
                    }

                    var workspaceName = _workspaceNameBox.Text;
                    var directory = _directoryBox.Text;
                    // This combined directory is used only by the workspace-only branch below.
                    if (_createWorkspaceDirectory.Checked)
                        directory = Path.Combine(directory, workspaceName);

                    if (_typesList.SelectedItem == WorkspaceExtension.Workspace.ItemType) // workspace only
                    {
                        var path = Path.Combine(Path.Combine(directory, workspaceName),
                            workspaceName + ".csw");

                        if (!MessageBoxes.CheckFileOverride(this, path))
                        {
                            e.Cancel = true;
                            return;
                        }
                        
                        workspace.Create();
                        workspace.SaveAs(path);
                        RecentProjectCommand.AddToHistory(workspace.Path);
                    }
                    else
                    {
                        // Here the .csw file lands in the project folder, for example
                        // C:\Work\WS\P\WS.csw. If CheckPathLength fails, Create is skipped and the
                        // else branch closes the workspace.
                        var path = Path.Combine(GetPath(), workspaceName + ".csw");
                        // The workspace is created, the project is added to it, and then the
                        // workspace is saved. On any failure the workspace is closed and the dialog
                        // stays open.
                        var pathFits = Workspace.CheckPathLength(path);
                        if (pathFits)
                            workspace.Create();
                        if (pathFits && CreateProject())
                        {
                            workspace.SaveAs(path);
                            RecentProjectCommand.AddToHistory(workspace.Path);
                        }
                        else
                        {
                            workspace.Close();
                            e.Cancel = true;
                            return;
                        }
                    }
                }
                else if (!CreateProject())
                {
                    e.Cancel = true;
                    return;
                }

                // History is written only after success. The name is saved only if the user
                // changed it from the generated one, the directory only if it differs from the
                // workspace folder, and the workspace name and database path only when their boxes
                // accept input.
                History.Add(Name + _typesList.Name, _typesList.SelectedItem.Name, _historySize);
                History.Add(Name + _isDefaultDb.Name, _isDefaultDb.Checked.ToString(), 1);
                if (_nameBox.Text != _defaultName)
                    History.Add(Name + _nameBox.Name, _nameBox.Text, _historySize);
                if (_directoryBox.Text != _workspaceDirectory)
                    History.Add(Name + _directoryBox.Name, _directoryBox.Text, _historySize);
                if (_workspaceNameBox.Enabled)
                    History.Add(Name + _workspaceNameBox.Name, _workspaceNameBox.Text, _historySize);
                if (_dbPathBox.Enabled)
                    History.Add(Name + _dbPathBox.Name, _dbPathBox.Text, _historySize);
            }
            catch (PathTooLongException exception)
            {
                // A path that is too long is handled like any other failure: the message is shown
                // and the close is cancelled.
                ShowErrorMessage(this, exception.Message);
                e.Cancel = true;
            }
            catch (Exception exception)
            {
                ShowErrorMessage(this, exception.Message);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Shows the failure text as a modal box owned by the given control, with an OK button.
        /// </summary>
        private void ShowErrorMessage(Control control, string msg)
        {
            MessageBox.Show(control, msg, "Ошибка создания проекта", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        private void _nameBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            IO.IsCorrectCommands(e.KeyChar);
        }

        private void _directoryBox_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        /// <summary>
        /// Backspace (char 8) and keys that IO.IsCorrectCommands accepts pass through; a character
        /// that is invalid in a file name shows a tooltip and is discarded through Handled.
        /// </summary>
        private void _workspaceNameBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 8) return; // backspace
            if (IO.IsCorrectCommands(e.KeyChar)) return;
            if (!IO.IsInvalidFileNameChar(e.KeyChar)) return;
            ShowErrorToolTip(_workspaceNameBox);
            e.Handled = true;
        }

        private void ShowErrorToolTip(Control control)
        {
            // The popup is anchored at the control's horizontal centre (width shifted right by 1,
            // that is, halved), 2 pixels below its bottom edge.
            Point pos = control.PointToScreen(new Point(control.Width >> 1, control.Height + 2));
            Help.ShowPopup(control, IO.InvalidFileNameErrorMessage, pos);
        }

        /// <summary>
        /// A double-click on a type, or Return in the list and in each text box, goes through
        /// ForceOk instead of the OK button.
        /// </summary>
        private void _typesList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            ForceOk();
        }

        private void _typesList_ListView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                ForceOk();
        }

        private void _nameBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                ForceOk();
        }

        private void _directoryBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                ForceOk();
        }

        private void _workspaceNameBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                ForceOk();
        }

        /// <summary>
        /// Симулирует нажатия кнопки ОК
        /// </summary>
        private void ForceOk()
        {
            // Does nothing while the name or directory has an error, or while a custom database
            // path names a missing file. On success it sets DialogResult and closes the form
            // itself, because no button click takes place.
            if (!string.IsNullOrEmpty(_errorProvider.GetError(_nameBox)) ||
                !string.IsNullOrEmpty(_errorProvider.GetError(_directoryBox))) return;
            if (!_isDefaultDb.Checked && !File.Exists(_dbPathBox.Text)) return;
            var c = new CancelEventArgs();
            _buttons_OK(this, c);
            if (!c.Cancel)
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        /// <summary>
        /// Switches the database path controls between enabled and disabled; unlike UpdateDbBox, it
        /// leaves the path text as it is.
        /// </summary>
        private void _isDefaultDb_CheckedChanged(object sender, EventArgs e)
        {
            if (_isDefaultDb.Checked)
            {
                _browseDbPath.Enabled = false;
                _dbPathBox.Enabled = false;
                _dbPathLabel.Enabled = false;
            }
            else
            {
                _browseDbPath.Enabled = true;
                _dbPathBox.Enabled = true;
                _dbPathLabel.Enabled = true;
            }
        }

        private void _browseDbPath_Click(object sender, EventArgs e)
        {
            // Offers only .mdb and .sdf files, and the chosen path is used only if the file
            // exists.
            var dialog = new OpenFileDialog {Filter = "Файлы баз данных (*.mdb;*.sdf)|*.mdb;*.sdf"};

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                if (File.Exists(dialog.FileName))
                    _dbPathBox.Text = dialog.FileName;
            }
        }

        private void _dbPathBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                ForceOk();
        }

        private void _dbPathBox_TextChanged(object sender, EventArgs e)
        {
            // Each edit revalidates the database path and updates whether OK is enabled.
            SetErrorIfExist(_dbPathBox);
            CheckErrors();
            InvalidPath();
        }

        private void _dbPathBox_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            // components owns the ErrorProvider, so disposing it also releases that provider.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and wires OK to _buttons_OK. The workspace action, workspace name
        /// controls and folder checkbox are hidden, and their rows have zero height, yet their
        /// states still drive the logic above. The form's Name set here is the prefix of every
        /// history key.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            _layout = new System.Windows.Forms.TableLayoutPanel();
            _workspaceNameBox = new System.Windows.Forms.ComboBox();
            _typesPanel = new System.Windows.Forms.Panel();
            _typesList = new Galmeria.Studio.Forms.ListControl();
            _bottomSplitter = new System.Windows.Forms.Splitter();
            _typeDescriptionBox = new System.Windows.Forms.TextBox();
            _nameLabel = new System.Windows.Forms.Label();
            _directoryLabel = new System.Windows.Forms.Label();
            _nameBox = new System.Windows.Forms.ComboBox();
            _directoryBox = new System.Windows.Forms.ComboBox();
            _workspaceLabel = new System.Windows.Forms.Label();
            _browse = new System.Windows.Forms.Button();
            _workspaceNameLabel = new System.Windows.Forms.Label();
            _createWorkspaceDirectory = new System.Windows.Forms.CheckBox();
            _workspaceAction = new System.Windows.Forms.ComboBox();
            _commentLabel = new System.Windows.Forms.Label();
            _dbPathBox = new System.Windows.Forms.ComboBox();
            _browseDbPath = new System.Windows.Forms.Button();
            _isDefaultDb = new System.Windows.Forms.CheckBox();
            _dbPathLabel = new System.Windows.Forms.Label();
            _buttons = new Galmeria.Studio.Forms.Buttons();
            _errorProvider = new System.Windows.Forms.ErrorProvider(components);
            _layout.SuspendLayout();
            _typesPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(_errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // _layout
            // 
            _layout.ColumnCount = 5;
            _layout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            _layout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            _layout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            _layout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            _layout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            _layout.Controls.Add(_workspaceNameBox, 1, 4);
            _layout.Controls.Add(_typesPanel, 0, 0);
            _layout.Controls.Add(_nameLabel, 0, 1);
            _layout.Controls.Add(_directoryLabel, 0, 2);
            _layout.Controls.Add(_nameBox, 1, 1);
            _layout.Controls.Add(_directoryBox, 1, 2);
            _layout.Controls.Add(_workspaceLabel, 0, 3);
            _layout.Controls.Add(_browse, 4, 2);
            _layout.Controls.Add(_workspaceNameLabel, 0, 4);
            _layout.Controls.Add(_createWorkspaceDirectory, 3, 3);
            _layout.Controls.Add(_workspaceAction, 1, 3);
            _layout.Controls.Add(_commentLabel, 0, 8);
            _layout.Controls.Add(_dbPathBox, 1, 7);
            _layout.Controls.Add(_browseDbPath, 4, 7);
            _layout.Controls.Add(_isDefaultDb, 1, 6);
            _layout.Controls.Add(_dbPathLabel, 0, 7);
            _layout.Dock = System.Windows.Forms.DockStyle.Fill;
            _layout.Location = new System.Drawing.Point(0, 0);
            _layout.Name = "_layout";
            _layout.RowCount = 8;
            _layout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            _layout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _layout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _layout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 0F));
            _layout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 0F));
            _layout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _layout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _layout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _layout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _layout.Size = new System.Drawing.Size(632, 376);
            _layout.TabIndex = 1;
            // 
            // _workspaceNameBox
            // 
            _workspaceNameBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            _workspaceNameBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            _layout.SetColumnSpan(_workspaceNameBox, 3);
            _workspaceNameBox.Dock = System.Windows.Forms.DockStyle.Fill;
            _workspaceNameBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            _workspaceNameBox.FormattingEnabled = true;
            _workspaceNameBox.Location = new System.Drawing.Point(105, 310);
            _workspaceNameBox.Name = "_workspaceNameBox";
            _workspaceNameBox.Size = new System.Drawing.Size(443, 21);
            _workspaceNameBox.TabIndex = 8;
            _workspaceNameBox.Visible = false;
            _workspaceNameBox.KeyDown += new System.Windows.Forms.KeyEventHandler(_workspaceNameBox_KeyDown);
            // 
            // _typesPanel
            // 
            _layout.SetColumnSpan(_typesPanel, 5);
            _typesPanel.Controls.Add(_typesList);
            _typesPanel.Controls.Add(_bottomSplitter);
            _typesPanel.Controls.Add(_typeDescriptionBox);
            _typesPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            _typesPanel.Location = new System.Drawing.Point(3, 3);
            _typesPanel.MinimumSize = new System.Drawing.Size(300, 120);
            _typesPanel.Name = "_typesPanel";
            _typesPanel.Size = new System.Drawing.Size(626, 247);
            _typesPanel.TabIndex = 0;
            // 
            // _typesList
            // 
            _typesList.Dock = System.Windows.Forms.DockStyle.Fill;
            _typesList.Filter = null;
            _typesList.ListView.Dock = System.Windows.Forms.DockStyle.Fill;
            _typesList.ListView.HideSelection = false;
            _typesList.ListView.Location = new System.Drawing.Point(0, 0);
            _typesList.ListView.MultiSelect = false;
            _typesList.ListView.Name = "_listView";
            _typesList.ListView.ShowGroups = false;
            _typesList.ListView.ShowItemToolTips = true;
            _typesList.ListView.Size = new System.Drawing.Size(626, 224);
            _typesList.ListView.TabIndex = 1;
            _typesList.ListView.UseCompatibleStateImageBehavior = false;
            _typesList.ListView.KeyDown += new System.Windows.Forms.KeyEventHandler(_typesList_ListView_KeyDown);
            _typesList.ListView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(_typesList_MouseDoubleClick);
            _typesList.Location = new System.Drawing.Point(0, 0);
            _typesList.Name = "_typesList";
            _typesList.ShowGroups = false;
            _typesList.ShowImages = true;
            _typesList.Size = new System.Drawing.Size(626, 224);
            _typesList.Sorting = System.Windows.Forms.SortOrder.None;
            _typesList.TabIndex = 2;
            // 
            // _bottomSplitter
            // 
            _bottomSplitter.Dock = System.Windows.Forms.DockStyle.Bottom;
            _bottomSplitter.Location = new System.Drawing.Point(0, 224);
            _bottomSplitter.MinExtra = 100;
            _bottomSplitter.MinSize = 20;
            _bottomSplitter.Name = "_bottomSplitter";
            _bottomSplitter.Size = new System.Drawing.Size(626, 3);
            _bottomSplitter.TabIndex = 7;
            _bottomSplitter.TabStop = false;
            // 
            // _typeDescriptionBox
            // 
            _typeDescriptionBox.Dock = System.Windows.Forms.DockStyle.Bottom;
            _typeDescriptionBox.Location = new System.Drawing.Point(0, 227);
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
            _nameLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            _nameLabel.Location = new System.Drawing.Point(3, 253);
            _nameLabel.Name = "_nameLabel";
            _nameLabel.Size = new System.Drawing.Size(96, 27);
            _nameLabel.TabIndex = 1;
            _nameLabel.Text = "Название:";
            _nameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _directoryLabel
            // 
            _directoryLabel.AutoSize = true;
            _directoryLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            _directoryLabel.Location = new System.Drawing.Point(3, 280);
            _directoryLabel.Name = "_directoryLabel";
            _directoryLabel.Size = new System.Drawing.Size(96, 27);
            _directoryLabel.TabIndex = 2;
            _directoryLabel.Text = "Папка:";
            _directoryLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _nameBox
            // 
            _nameBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            _nameBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            _layout.SetColumnSpan(_nameBox, 3);
            _nameBox.Dock = System.Windows.Forms.DockStyle.Fill;
            _nameBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            _nameBox.Location = new System.Drawing.Point(105, 256);
            _nameBox.Name = "_nameBox";
            _nameBox.Size = new System.Drawing.Size(443, 21);
            _nameBox.TabIndex = 3;
            _nameBox.KeyDown += new System.Windows.Forms.KeyEventHandler(_nameBox_KeyDown);
            // 
            // _directoryBox
            // 
            _directoryBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            _directoryBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystemDirectories;
            _layout.SetColumnSpan(_directoryBox, 3);
            _directoryBox.Dock = System.Windows.Forms.DockStyle.Fill;
            _directoryBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            _directoryBox.Location = new System.Drawing.Point(105, 283);
            _directoryBox.Name = "_directoryBox";
            _directoryBox.Size = new System.Drawing.Size(443, 21);
            _directoryBox.TabIndex = 4;
            _directoryBox.KeyDown += new System.Windows.Forms.KeyEventHandler(_directoryBox_KeyDown);
            // 
            // _workspaceLabel
            // 
            _workspaceLabel.AutoSize = true;
            _workspaceLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            _workspaceLabel.Location = new System.Drawing.Point(3, 307);
            _workspaceLabel.Name = "_workspaceLabel";
            _workspaceLabel.Size = new System.Drawing.Size(96, 1);
            _workspaceLabel.TabIndex = 6;
            _workspaceLabel.Text = "Рабочая область:";
            _workspaceLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            _workspaceLabel.Visible = false;
            // 
            // _browse
            // 
            _browse.FlatStyle = System.Windows.Forms.FlatStyle.System;
            _browse.Location = new System.Drawing.Point(554, 282);
            _browse.Margin = new System.Windows.Forms.Padding(3, 2, 3, 0);
            _browse.Name = "_browse";
            _browse.Size = new System.Drawing.Size(75, 23);
            _browse.TabIndex = 5;
            _browse.Text = "Обзор...";
            _browse.UseVisualStyleBackColor = true;
            _browse.Click += new System.EventHandler(_browse_Click);
            // 
            // _workspaceNameLabel
            // 
            _workspaceNameLabel.AutoSize = true;
            _workspaceNameLabel.Dock = System.Windows.Forms.DockStyle.Left;
            _workspaceNameLabel.Location = new System.Drawing.Point(3, 307);
            _workspaceNameLabel.Name = "_workspaceNameLabel";
            _workspaceNameLabel.Size = new System.Drawing.Size(60, 1);
            _workspaceNameLabel.TabIndex = 7;
            _workspaceNameLabel.Text = "Название:";
            _workspaceNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            _workspaceNameLabel.Visible = false;
            // 
            // _createWorkspaceDirectory
            // 
            _createWorkspaceDirectory.AutoSize = true;
            _createWorkspaceDirectory.Dock = System.Windows.Forms.DockStyle.Fill;
            _createWorkspaceDirectory.FlatStyle = System.Windows.Forms.FlatStyle.System;
            _createWorkspaceDirectory.Location = new System.Drawing.Point(336, 310);
            _createWorkspaceDirectory.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            _createWorkspaceDirectory.Name = "_createWorkspaceDirectory";
            _createWorkspaceDirectory.Size = new System.Drawing.Size(215, 1);
            _createWorkspaceDirectory.TabIndex = 7;
            _createWorkspaceDirectory.Text = "Создать папку для рабочей области";
            _createWorkspaceDirectory.UseVisualStyleBackColor = true;
            _createWorkspaceDirectory.Visible = false;
            // 
            // _workspaceAction
            // 
            _layout.SetColumnSpan(_workspaceAction, 2);
            _workspaceAction.Dock = System.Windows.Forms.DockStyle.Fill;
            _workspaceAction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            _workspaceAction.Enabled = false;
            _workspaceAction.FlatStyle = System.Windows.Forms.FlatStyle.System;
            _workspaceAction.Items.AddRange(new object[] { "Создать новую рабочую область", "Добавить в текущую рабочую область" });
            _workspaceAction.Location = new System.Drawing.Point(105, 310);
            _workspaceAction.Name = "_workspaceAction";
            _workspaceAction.Size = new System.Drawing.Size(225, 21);
            _workspaceAction.TabIndex = 6;
            _workspaceAction.Visible = false;
            // 
            // _commentLabel
            // 
            _commentLabel.AutoSize = true;
            _layout.SetColumnSpan(_commentLabel, 5);
            _commentLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            _commentLabel.Location = new System.Drawing.Point(3, 360);
            _commentLabel.Margin = new System.Windows.Forms.Padding(3, 3, 1, 3);
            _commentLabel.Name = "_commentLabel";
            _commentLabel.Size = new System.Drawing.Size(628, 13);
            _commentLabel.TabIndex = 11;
            _commentLabel.Text = "Проект \"{0}\" будет создан в папке: {1}";
            // 
            // _dbPathBox
            // 
            _layout.SetColumnSpan(_dbPathBox, 3);
            _dbPathBox.Dock = System.Windows.Forms.DockStyle.Fill;
            _dbPathBox.FormattingEnabled = true;
            _dbPathBox.Location = new System.Drawing.Point(105, 333);
            _dbPathBox.Name = "_dbPathBox";
            _dbPathBox.Size = new System.Drawing.Size(443, 21);
            _dbPathBox.TabIndex = 14;
            _dbPathBox.KeyDown += new System.Windows.Forms.KeyEventHandler(_dbPathBox_KeyDown);
            // 
            // _browseDbPath
            // 
            _browseDbPath.Location = new System.Drawing.Point(554, 332);
            _browseDbPath.Margin = new System.Windows.Forms.Padding(3, 2, 3, 0);
            _browseDbPath.Name = "_browseDbPath";
            _browseDbPath.Size = new System.Drawing.Size(75, 23);
            _browseDbPath.TabIndex = 15;
            _browseDbPath.Text = "Обзор...";
            _browseDbPath.UseVisualStyleBackColor = true;
            _browseDbPath.Click += new System.EventHandler(_browseDbPath_Click);
            // 
            // _isDefaultDb
            // 
            _isDefaultDb.AutoSize = true;
            _isDefaultDb.Checked = true;
            _isDefaultDb.CheckState = System.Windows.Forms.CheckState.Checked;
            _layout.SetColumnSpan(_isDefaultDb, 3);
            _isDefaultDb.Dock = System.Windows.Forms.DockStyle.Fill;
            _isDefaultDb.Location = new System.Drawing.Point(105, 310);
            _isDefaultDb.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            _isDefaultDb.Name = "_isDefaultDb";
            _isDefaultDb.Size = new System.Drawing.Size(446, 17);
            _isDefaultDb.TabIndex = 16;
            _isDefaultDb.Text = "Использовать базу данных по умолчанию";
            _isDefaultDb.UseVisualStyleBackColor = true;
            _isDefaultDb.CheckedChanged += new System.EventHandler(_isDefaultDb_CheckedChanged);
            // 
            // _dbPathLabel
            // 
            _dbPathLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            _dbPathLabel.AutoSize = true;
            _dbPathLabel.Location = new System.Drawing.Point(3, 330);
            _dbPathLabel.Name = "_dbPathLabel";
            _dbPathLabel.Size = new System.Drawing.Size(96, 27);
            _dbPathLabel.TabIndex = 17;
            _dbPathLabel.Text = "База данных:";
            _dbPathLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _buttons
            // 
            _buttons.AskSaveOnFormClose = false;
            _buttons.ButtonsFlags = ButtonsFlags.OK | ButtonsFlags.Cancel;
            _buttons.Dock = System.Windows.Forms.DockStyle.Bottom;
            _buttons.Location = new System.Drawing.Point(0, 376);
            _buttons.Name = "_buttons";
            _buttons.Size = new System.Drawing.Size(632, 27);
            _buttons.TabIndex = 8;
            _buttons.OK += new System.ComponentModel.CancelEventHandler(_buttons_OK);
            // 
            // _errorProvider
            // 
            _errorProvider.ContainerControl = this;
            // 
            // NewProjectForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(632, 403);
            this.Controls.Add(_layout);
            this.Controls.Add(_buttons);
            this.MinimumSize = new System.Drawing.Size(600, 380);
            this.Name = "NewProjectForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Создание нового проекта";
            _layout.ResumeLayout(false);
            _layout.PerformLayout();
            _typesPanel.ResumeLayout(false);
            _typesPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(_errorProvider)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}

/*
 * Dialog that lets the user pick a document type and a file name, then creates, saves and opens a
 * new document inside a project. The constructor fills the type list and preselects the most
 * recently used type. SetProjectItem must be called to supply the project before a default name
 * can be proposed. Changing the type resets the target subfolder and, while the user has not
 * edited the name, regenerates a free default name. OK, a double-click or Enter in the list all
 * run the same creation handler, which keeps the dialog open on errors or duplicate paths.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.IO;

using static GalvaRio.Utils;

using Galmeria.Studio.Utils;
using Galmeria.Studio.Forms;
using Galmeria.Studio.Tree;

namespace Galmeria.Studio.Solution
{
	public class AddNewFileForm : Form
	{
		/// <summary>
		/// Maximum number of entries kept in each history list when the chosen type and name are
		/// recorded.
		/// </summary>
		const int _historySize = 8;

		private System.ComponentModel.IContainer components;
		private Galmeria.Studio.Forms.Buttons _buttons;
		private System.Windows.Forms.Label _nameLabel;
		private Galmeria.Studio.Forms.ListControl _typesList;
		private System.Windows.Forms.ComboBox _nameBox;
		private System.Windows.Forms.Splitter _bottomSplitter;
		private System.Windows.Forms.TableLayoutPanel _layout;
		private System.Windows.Forms.Panel _typesPanel;
		private System.Windows.Forms.TextBox _typeDescriptionBox;

		IProject _project;

		/// <summary>
		/// Директория проекта
		/// </summary>
		string _prjDirectory;

		/// <summary>
		/// Подпапка для сохранения файла
		/// </summary>
		string _directory;

		/// <summary>
		/// Last automatically generated name; comparing it with the box text tells whether the user
		/// typed their own name, which must not be overwritten. It starts empty, so the first
		/// generated name replaces an empty box.
		/// </summary>
		string _defaultName = "";

		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null) 
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this._buttons = new Galmeria.Studio.Forms.Buttons();
			this._nameLabel = new System.Windows.Forms.Label();
			this._typesList = new Galmeria.Studio.Forms.ListControl();
			this._nameBox = new System.Windows.Forms.ComboBox();
			this._bottomSplitter = new System.Windows.Forms.Splitter();
			this._layout = new System.Windows.Forms.TableLayoutPanel();
			this._typesPanel = new System.Windows.Forms.Panel();
			this._typeDescriptionBox = new System.Windows.Forms.TextBox();
			this._layout.SuspendLayout();
			this._typesPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// _buttons
			// 
			this._buttons.AskSaveOnFormClose = false;
			this._buttons.ButtonsFlags = ((Galmeria.Studio.Forms.ButtonsFlags)((Galmeria.Studio.Forms.ButtonsFlags.OK | Galmeria.Studio.Forms.ButtonsFlags.Cancel)));
			this._buttons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this._buttons.Location = new System.Drawing.Point(0, 356);
			this._buttons.Name = "_buttons";
			this._buttons.Size = new System.Drawing.Size(632, 30);
			this._buttons.TabIndex = 11;
			this._buttons.OK += new System.ComponentModel.CancelEventHandler(this._buttons_OK);
			// 
			// _nameLabel
			// 
			this._nameLabel.AutoSize = true;
			this._nameLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._nameLabel.Location = new System.Drawing.Point(3, 329);
			this._nameLabel.Name = "_nameLabel";
			this._nameLabel.Size = new System.Drawing.Size(64, 27);
			this._nameLabel.TabIndex = 1;
			this._nameLabel.Text = "Имя файла";
            this._nameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
			// _typesList
			// 
            this._typesList.Dock = System.Windows.Forms.DockStyle.Fill;
            this._typesList.Filter = null;
			// 
			// _typesList.ListView
			// 
			this._typesList.ListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this._typesList.ListView.HideSelection = false;
			this._typesList.ListView.Location = new System.Drawing.Point(0, 0);
			this._typesList.ListView.MultiSelect = false;
			this._typesList.ListView.Name = "_listView";
			this._typesList.ListView.ShowItemToolTips = true;
			this._typesList.ListView.Size = new System.Drawing.Size(626, 300);
			this._typesList.ListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this._typesList.ListView.TabIndex = 1;
			this._typesList.ListView.UseCompatibleStateImageBehavior = false;
            this._typesList.ListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this._typesList_ListView_KeyDown);
            this._typesList.ListView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this._typesList_ListView_MouseDoubleClick);
            this._typesList.Location = new System.Drawing.Point(0, 0);
            this._typesList.Name = "_typesList";
            this._typesList.ShowGroups = true;
			this._typesList.ShowImages = true;
			this._typesList.Size = new System.Drawing.Size(626, 300);
			this._typesList.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this._typesList.TabIndex = 2;
			this._typesList.SelectedItemChanged += new System.EventHandler(this._typesList_SelectedItemChanged);
            // 
			// _nameBox
			// 
			this._nameBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this._nameBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this._nameBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this._nameBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._nameBox.Location = new System.Drawing.Point(73, 332);
			this._nameBox.Name = "_nameBox";
			this._nameBox.Size = new System.Drawing.Size(556, 21);
			this._nameBox.TabIndex = 3;
            this._nameBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._nameBox_KeyPress);
            this._nameBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this._nameBox_KeyDown);
            this._nameBox.TextChanged += new System.EventHandler(this._nameBox_TextChanged);
            // 
			// _bottomSplitter
			// 
			this._bottomSplitter.Dock = System.Windows.Forms.DockStyle.Bottom;
			this._bottomSplitter.Location = new System.Drawing.Point(0, 300);
			this._bottomSplitter.MinExtra = 100;
			this._bottomSplitter.MinSize = 20;
			this._bottomSplitter.Name = "_bottomSplitter";
			this._bottomSplitter.Size = new System.Drawing.Size(626, 3);
			this._bottomSplitter.TabIndex = 7;
			this._bottomSplitter.TabStop = false;
			// 
			// _layout
			// 
			this._layout.ColumnCount = 2;
			this._layout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._layout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._layout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this._layout.Controls.Add(this._typesPanel, 0, 0);
			this._layout.Controls.Add(this._nameLabel, 0, 1);
			this._layout.Controls.Add(this._nameBox, 1, 1);
			this._layout.Dock = System.Windows.Forms.DockStyle.Fill;
			this._layout.Location = new System.Drawing.Point(0, 0);
			this._layout.Name = "_layout";
			this._layout.RowCount = 2;
			this._layout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._layout.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._layout.Size = new System.Drawing.Size(632, 356);
			this._layout.TabIndex = 12;
			// 
			// _typesPanel
			// 
			this._layout.SetColumnSpan(this._typesPanel, 2);
			this._typesPanel.Controls.Add(this._typesList);
			this._typesPanel.Controls.Add(this._bottomSplitter);
			this._typesPanel.Controls.Add(this._typeDescriptionBox);
			this._typesPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._typesPanel.Location = new System.Drawing.Point(3, 3);
			this._typesPanel.MinimumSize = new System.Drawing.Size(300, 120);
			this._typesPanel.Name = "_typesPanel";
			this._typesPanel.Size = new System.Drawing.Size(626, 323);
			this._typesPanel.TabIndex = 0;
			// 
			// _typeDescriptionBox
			// 
			this._typeDescriptionBox.Dock = System.Windows.Forms.DockStyle.Bottom;
			this._typeDescriptionBox.Location = new System.Drawing.Point(0, 303);
			this._typeDescriptionBox.Multiline = true;
			this._typeDescriptionBox.Name = "_typeDescriptionBox";
			this._typeDescriptionBox.ReadOnly = true;
			this._typeDescriptionBox.Size = new System.Drawing.Size(626, 20);
			this._typeDescriptionBox.TabIndex = 0;
			this._typeDescriptionBox.TabStop = false;
			// 
			// AddNewFileForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(632, 386);
			this.Controls.Add(this._layout);
			this.Controls.Add(this._buttons);
			this.Name = "AddNewFileForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Создание нового файла";
			this._layout.ResumeLayout(false);
			this._layout.PerformLayout();
			this._typesPanel.ResumeLayout(false);
			this._typesPanel.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		public AddNewFileForm()
		{
			InitializeComponent();

			// History keys join the form name and the control name, so name history and type
			// history are stored separately.
			_nameBox.Items.AddRange(History.Load(Name + _nameBox.Name));

			_typesList.Filter = FilterUserItems;
			_typesList.Items = SortedDocumentsTypes();
			
			IItem defaultItem=null;
			
			// The first history entry is looked up by name among the document types. If no item
			// results, the second type is used when there are at least two, otherwise the first.
			var lastCreatedTypes = History.Load(Name + _typesList.Name);
			
			if (lastCreatedTypes.Length > 0)
				defaultItem = WorkspaceExtension.DocumentTypes.Children[lastCreatedTypes[0]];

			if(defaultItem == null)
				defaultItem = WorkspaceExtension.DocumentTypes.Children[WorkspaceExtension.DocumentTypes.Children.Count > 1 ? 1 : 0];

			_typesList.SelectedItem = defaultItem;

			var listView = new Galmeria.Studio.Forms.ListView(_typesList);
			listView.Initialize();
		}

		/// <summary>
		/// Drawings go in at index 0, tables at 1 and documentation at 2, or are appended when the
		/// list is too short; other types are appended. The result depends on enumeration order:
		/// for [Other A, Table T, Drawing D] the steps are [A], [A, T], [D, A, T].
		/// </summary>
		private DocTypeList SortedDocumentsTypes()
		{
			var docTypes = new DocTypeList(new ItemComposite());
			foreach (DocType docType in WorkspaceExtension.DocumentTypes.Children)
			{
				if (docType.Category == "Чертежи")
					docTypes.Insert(0, docType);
				else
					if (docType.Category == "Таблицы")
					{
						if (docTypes.Count > 0)
							docTypes.Insert(1, docType);
						else
							docTypes.Add(docType);
					}
					else
						if (docType.Category == "Документация")
						{
							if (docTypes.Count > 1)
								docTypes.Insert(2, docType);
							else
								docTypes.Add(docType);
						}
						else
							docTypes.Add(docType);
			}
			return docTypes;
		}

		/// <summary>
		/// Only item types flagged as user types are shown in the list.
		/// </summary>
		private bool FilterUserItems(IItem item)
		{
			var itemType = item as ItemType;
			return itemType.User;
		}

		/// <summary>
		/// Until this is called the project directory is null, so UpdateNameBox proposes no name.
		/// </summary>
		public void SetProjectItem(IItem item)
		{
			_project = item as IProject;
			_prjDirectory = Path.GetDirectoryName(_project.Path);
			UpdateNameBox();
		}

		private void _typesList_SelectedItemChanged(object sender, EventArgs e)
		{
			// Selecting a type switches the target subfolder to that type's default folder.
			_directory = (_typesList.SelectedItem as IDocumentType).DefaultFolder;
			UpdateNameBox();
		}

		private void UpdateNameBox()
		{
			if (_prjDirectory == null)
				return;
			// The name is regenerated only while the box still holds the last generated name.
			if ((_defaultName == _nameBox.Text) && (_typesList.SelectedItem != null))
				_nameBox.Text = _defaultName = GetDefaultName();
		}

		private string GetDefaultName()
		{
			// An empty subfolder means the project directory itself. The name is based on the
			// type's text and its first extension.
			string fullPath = String.IsNullOrEmpty(_directory) ? _prjDirectory : Path.Combine(_prjDirectory, _directory);
			return IO.GetNewFileName(fullPath, _typesList.SelectedItem.Text, (_typesList.SelectedItem as IItemType).FileExt[0]);
		}

		private void _nameBox_TextChanged(object sender, EventArgs e)
		{
		}

		private void _nameBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Backspace
			if (e.KeyChar == '\b')
				return;

			// Backspace is let through above; any other invalid file-name character is swallowed,
			// and a popup is shown.
			if (IO.IsInvalidFileNameChar(e.KeyChar))
			{
				ShowErrorToolTip(_nameBox);
				e.Handled = true;
			}
		}

		/// <summary>
		/// Setting e.Cancel keeps the dialog open. The steps run in this order: create the
		/// document, check the name against the project's documents, save it, add it to the
		/// project, open it, save the project, and record history.
		/// </summary>
		private void _buttons_OK(object sender, CancelEventArgs e)
		{
			try
			{
				if (String.IsNullOrEmpty(_nameBox.Text))
					throw new Exception("Введите имя файла");
				IDocumentType docType = _typesList.SelectedItem as IDocumentType;
				IDocument newDocument = docType.Create() as IDocument;
				if (newDocument == null) return;

				newDocument.Create();

				if (newDocument.Object == null)
				{
					e.Cancel = true;
					return;
				}

				string folder = _prjDirectory;
				if (!String.IsNullOrEmpty(_directory))
					folder = Path.Combine(folder, _directory);
				// For example, project directory C:\P, subfolder Docs, name A and extension txt
				// give C:\P\Docs\A.txt.
				string filename = Path.Combine(folder, _nameBox.Text + "." + docType.FileExt[0]);
				// Paths are compared case-insensitively, so a name differing only in letter case
				// counts as a duplicate.
				foreach (IDocument document in _project.Documents)
					if (document.Path.ToLower() == filename.ToLower())
					{
						GalvaRio.Utils.MessageBox.Show("Документ с указаным именем уже существует.", "Ошибка создания нового документа");
						e.Cancel = true;
						return;
					}

				newDocument.SaveAs(filename);
				newDocument.Text = _nameBox.Text;
				_project.Children.Add(newDocument);
				newDocument.OpenView();
				_project.Save();

				// History is written only after a successful creation, so failed attempts do not
				// change later defaults.
				History.Add(Name + _typesList.Name, _typesList.SelectedItem.Name, _historySize);
				History.Add(Name + _nameBox.Name, _nameBox.Text, _historySize);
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

		void ShowErrorMessage(Control control, string msg)
		{
            System.Windows.Forms.MessageBox.Show(control, msg, "Ошибка создания документа", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		void ShowErrorToolTip(Control control)
		{
			// The popup is centred horizontally under the control, 2 pixels below its bottom edge;
			// Width >> 1 halves the width.
			Point origin = control.PointToScreen(new Point(control.Width >> 1, control.Height + 2));
			Help.ShowPopup(control, IO.InvalidFileNameErrorMessage, origin);
		}
        /// <summary>
        /// This reuses the OK handler with fresh event args and closes with DialogResult.OK only
        /// when the handler did not cancel.
        /// </summary>
        private void _typesList_ListView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            var cancel = new CancelEventArgs();
            _buttons_OK(sender, cancel);
            if (!cancel.Cancel)
            {
                DialogResult = System.Windows.Forms.DialogResult.OK;
                Close();
            }
        }

        private void _typesList_ListView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                var cancel = new CancelEventArgs();
                _buttons_OK(sender, cancel);
                if (!cancel.Cancel)
                {
                    DialogResult = System.Windows.Forms.DialogResult.OK;
                    Close();
                }
            }
        }

        /// <summary>
        /// Enter only moves focus to the OK button; it does not create the file.
        /// </summary>
        private void _nameBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                _buttons.ButtonOK.Focus();
            }
        }
	}
}

/*
 * A dialog that shows a tree of database entries beside a property grid, and passes each toolbar
 * action on to a DataBaseManager. The constructor builds the controls, then adds a toolbar inside
 * the tree control, then keeps the manager; SetData supplies the tree's root afterwards. Each
 * change of tree selection decides which buttons are enabled and what the grid shows. Delete and
 * edit act only when the selected node is a DataBaseInfoRecord. FormMode decides whether the help
 * button is shown.
 */
#region Using Directives

using System;
using System.Windows.Forms;

using Galmeria.Studio;
using Galmeria.Studio.Forms;
using Galmeria.Studio.Tree;
using Studio.Kit.FormsToWpf;
using Galmeria.Studio.DataBase;

#endregion

namespace Galmeria.Data
{
	internal class DataBaseManagerForm : Form
	{
		#region private Members: -----------------------------------------------

		/// <summary>
		/// The toolbar items are created in InitToolStrip, not in InitializeComponent; each one is
		/// really a ToolStripButton.
		/// </summary>
		private ToolStripItem _newDbButton;
		private ToolStripItem _addDbButton;
		private ToolStripItem _deleteDbButton;
		private ToolStripItem _editDbButton;
		private ToolStripItem _editOrderButton;
		private ToolStripItem _editDbDirectoryButton;
		private ToolStripItem _helpButton;
		private System.ComponentModel.IContainer components;
		private TreeControl _treeControl;
		private Button _closeBtn;
		private PropertyGridControl _propertyGridControl;
		private SplitContainer splitContainer1;
		/// <summary>
		/// The manager that receives every toolbar action; it is assigned only by the constructor.
		/// </summary>
		private DataBaseManager _service;
		/// <summary>
		/// Backs FormMode, whose setter also switches the help button's visibility.
		/// </summary>
		private FormModeEnum _formMode;

		#endregion

		#region Constructor: ---------------------------------------------------

		/// <summary>
		/// InitializeComponent has to run before InitToolStrip, because the toolbar is added to
		/// _treeControl's ToolBar panel and _treeControl does not exist until then.
		/// </summary>
		public DataBaseManagerForm(DataBaseManager service)
		{
			Galmeria.Utils.DiagnosticsService.AddRef(this);
			InitializeComponent();
			InitToolStrip();
			
			_service = service;
		}

		#endregion


		#region Hundle the Events Еvents Еvents Еvents Еvents: ------------------

		/// <summary>
		/// The casts rely on Items.Add(string) creating a ToolStripButton. Create and add are
		/// enabled only when DataGridObjects.IsFv is true. Delete and edit stay enabled until the
		/// first selection change disables them, and their handlers ignore clicks while no
		/// DataBaseInfoRecord is selected. The help button stays hidden until FormMode is set to
		/// EDITOR.
		/// </summary>
		private void InitToolStrip()
		{
			ToolStrip toolStrip1 = new ToolStrip();
			_treeControl.ToolBar.TopToolStripPanel.Controls.Add(toolStrip1);
			_newDbButton = (ToolStripButton)toolStrip1.Items.Add("");
			_newDbButton.Click += NewDbButtonClick;
			_newDbButton.Name = "newDbButton";
			_newDbButton.Text = "Новая база данных";
			_newDbButton.Image = ImageCache.GetImage(Images.NewDocumentHSN);
			_newDbButton.ToolTipText = "Создать базу";
			_newDbButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			_newDbButton.ImageTransparentColor = System.Drawing.Color.Black;
			_newDbButton.Enabled = DataGridObjects.IsFv;

			_addDbButton = (ToolStripButton)toolStrip1.Items.Add("");
			_addDbButton.Click += AddDbButtonClick;
			_addDbButton.Name = "addDbButton";
			_addDbButton.Text = "Добавить базу";
			_addDbButton.Image = ImageCache.GetImage(Images.addDBaseN);
			_addDbButton.ToolTipText = "Добавить базу";
			_addDbButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			_addDbButton.ImageTransparentColor = System.Drawing.Color.Black;
			_addDbButton.Enabled = DataGridObjects.IsFv;

			_deleteDbButton = (ToolStripButton)toolStrip1.Items.Add("");
			_deleteDbButton.Click += DeleteDbButtonClick;
			_deleteDbButton.Name = "deleteDbButton";
			_deleteDbButton.Text = "Исключить базу";
			_deleteDbButton.Image = ImageCache.GetImage(Images.DeleteN);
			_deleteDbButton.ToolTipText = "Исключить базу";
			_deleteDbButton.DisplayStyle = ToolStripItemDisplayStyle.Image;


			_editDbButton = (ToolStripButton)toolStrip1.Items.Add("");
			_editDbButton.Click += EditDbButtonClick;
			_editDbButton.Name = "editDbButton";
			_editDbButton.Text = "Редактировать базу";
			_editDbButton.Image = ImageCache.GetImage(Images.EditTableHSN);
			_editDbButton.ToolTipText = "Редактировать базу";
			_editDbButton.DisplayStyle = ToolStripItemDisplayStyle.Image;

			_editDbDirectoryButton = (ToolStripButton)toolStrip1.Items.Add("");
			_editDbDirectoryButton.Click += EditDbDirectoryButtonClick;
			_editDbDirectoryButton.Name = "editDbDirectoryButton";
			_editDbDirectoryButton.Text = "Смена библиотеки баз данных оборудования";
			_editDbDirectoryButton.Image = ImageCache.GetImage(Images.GearN);
			_editDbDirectoryButton.ToolTipText = "Смена библиотеки баз данных оборудования";
			_editDbDirectoryButton.DisplayStyle = ToolStripItemDisplayStyle.Image;

			_editOrderButton = (ToolStripButton)toolStrip1.Items.Add("");
			_editOrderButton.Click += EditOrderButtonClick;
			_editOrderButton.Name = "editOrderButton";
			_editOrderButton.Text = "Редактирование порядка";
			_editOrderButton.Image = ImageCache.GetImage(Images.SortN);
			_editOrderButton.ToolTipText = "Редактирование порядка";
			_editOrderButton.DisplayStyle = ToolStripItemDisplayStyle.Image;

			_helpButton = (ToolStripButton)toolStrip1.Items.Add("");
			_helpButton.Click += HelpButtonClick;
			_helpButton.Name = "helpButton";
			_helpButton.Text = "Справка";
			_helpButton.Image = ImageCache.GetImage(Images.HelpContents);
			_helpButton.ToolTipText = "Справка";
			_helpButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			_helpButton.Visible = false;

		}

		private void EditOrderButtonClick( object sender, EventArgs e )
		{
			_service.EditDbOrder();
		}

		/// <summary>
		/// Adds the given composite to the tree as a root and expands every node, so that all
		/// entries are visible at once.
		/// </summary>
		internal void SetData(DbComposite root)
		{
			_treeControl.AddRoot(root);
			_treeControl.ExpandAll();
		}

		private void NewDbButtonClick( object sender, EventArgs args )
		{
			_service.CreateNewDb(this);
		}

		private void AddDbButtonClick( object sender, EventArgs args )
		{
			_service.OpendataBase(this);
		}

		/// <summary>
		/// Only DataBaseInfoRecord nodes can be removed; for any other selection, or none, the
		/// click does nothing.
		/// </summary>
		private void DeleteDbButtonClick( object sender, EventArgs args )
		{
			DataBaseInfoRecord dbInfo = _treeControl.SelectedItem as DataBaseInfoRecord;
			if ( dbInfo == null )
				return;

			_service.DeleteRecord(dbInfo);
			// Clears the selection so that the removed record no longer stays selected in the
			// tree.
			_treeControl.SelectedItem = null;
		}

		/// <summary>
		/// This handler is also attached to the tree's double-click in InitializeComponent.
		/// Double-clicking a composite node or empty space therefore does nothing.
		/// </summary>
		private void EditDbButtonClick( object sender, EventArgs args )
		{
			DataBaseInfoRecord dbInfo =_treeControl.SelectedItem as DataBaseInfoRecord;
			if ( dbInfo == null )
				return;

			_service.EditDb(dbInfo, this);
		}

		private void EditDbDirectoryButtonClick(object sender, EventArgs args)
		{
			_service.ChangeDbDirectory();
		}

		/// <summary>
		/// Looks for dbhelp.chm in the executable's directory and opens its keyword index. A
		/// missing file produces a message. Any other failure is logged instead of being passed on
		/// to the caller.
		/// </summary>
		private void HelpButtonClick(object sender, EventArgs args)
		{
			try
			{
				string exePath = System.IO.Path.GetDirectoryName(Application.ExecutablePath);
				string helpFilePath = System.IO.Path.Combine(exePath, "dbhelp.chm");

				if (!System.IO.File.Exists(helpFilePath))
				{
					GalvaRio.Utils.MessageBox.Show("Не удалось найти файл справки '" + helpFilePath + "'");
					return;
				}

				System.Windows.Forms.Help.ShowHelp(this, helpFilePath, HelpNavigator.KeywordIndex, "Общие сведения.");
			}
			catch (System.Exception ex)
			{
				Galmeria.Studio.Utils.ExceptionLogger.Log(ex);
			}
		}

		private void _closeBtn_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Both buttons are disabled first and enabled again only for a record. For example,
		/// selecting a DbComposite shows it in the grid while delete and edit stay disabled. Any
		/// other item, or null, clears the grid.
		/// </summary>
		private void _treeControl_SelectedItemChanged(object sender, EventArgs e)
		{
			object curItem = _treeControl.SelectedItem;
			_deleteDbButton.Enabled = false ;
			_editDbButton.Enabled = false;
			if ( curItem is DataBaseInfoRecord )
			{
				_deleteDbButton.Enabled = true;
				_editDbButton.Enabled = true;
				_propertyGridControl.SelectObject(curItem);
				return;
			}
			if (curItem is DbComposite)
			{
				_propertyGridControl.SelectObject(curItem);
				return ;
			}
			_propertyGridControl.SelectObject(null);
		}

		#endregion


		#region Methods: -------------------------------------------------------

		/// <summary>
		/// Objects that are not IItem, null included, are ignored, and the current tree selection
		/// stays as it is.
		/// </summary>
		public void SelectObject(object obj)
		{
			IItem item = obj as IItem;
			if ( item != null )
			{
				_treeControl.SelectedItem = item;
			}
		}

		#endregion


		#region Properties: ---------------------------------------------------

		public FormModeEnum FormMode
		{
			get { return _formMode;}
			set
			{
				_formMode = value;
				// Only EDITOR mode shows help; every other mode hides it again.
				if ( value == FormModeEnum.EDITOR)
				{
					_helpButton.Visible = true;
				}
				else
				{
					_helpButton.Visible = false;
				}
			}
		}

		#endregion

		#region form manager

		protected override void Dispose(bool disposing)
		{
			// Disposes the components container only on an explicit dispose, not during
			// finalization.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the layout: a split container holds the tree on the left (245 px) and the
		/// property grid on the right. The close button is anchored bottom-right. The split
		/// container is anchored on all sides, so both panes stretch when the form is resized.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataBaseManagerForm));
			this._treeControl = new Galmeria.Studio.Forms.TreeControl();
			this._closeBtn = new System.Windows.Forms.Button();
			this._propertyGridControl = new Galmeria.Studio.Forms.PropertyGridControl();
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.SuspendLayout();
			// 
			// _treeControl
			// 
			this._treeControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this._treeControl.ExpandFilter = null;
			this._treeControl.VisibilityFilter = null;
			this._treeControl.ItemSorter = null;
			this._treeControl.Location = new System.Drawing.Point(0, 0);
			this._treeControl.Name = "_treeControl";
			this._treeControl.PropertyGrid = null;
			this._treeControl.SelectedItem = null;
			this._treeControl.SelectionMode = Galmeria.Studio.Forms.SelectionModeEnum.Single;
			this._treeControl.ShowImages = true;
			this._treeControl.ShowNodeToolTips = true;
			this._treeControl.Size = new System.Drawing.Size(245, 405);
			this._treeControl.Sorting = Galmeria.Studio.WPF.TreeControl.SortOrder.None;
			this._treeControl.TabIndex = 0;
			this._treeControl.DblClick += new System.EventHandler(this.EditDbButtonClick);
			this._treeControl.SelectedItemChanged += new System.EventHandler(this._treeControl_SelectedItemChanged);
			// 
			// _closeBtn
			// 
			this._closeBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._closeBtn.Location = new System.Drawing.Point(515, 413);
			this._closeBtn.Name = "_closeBtn";
			this._closeBtn.Size = new System.Drawing.Size(75, 23);
			this._closeBtn.TabIndex = 1;
			this._closeBtn.Text = "Закрыть";
			this._closeBtn.UseVisualStyleBackColor = true;
			this._closeBtn.Click += new System.EventHandler(this._closeBtn_Click);
			// 
			// _propertyGridControl
			// 
			this._propertyGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this._propertyGridControl.Location = new System.Drawing.Point(0, 0);
			this._propertyGridControl.Name = "_propertyGridControl";
			this._propertyGridControl.SelectedObject = null;
			this._propertyGridControl.SelectedObjects = new object[0];
			this._propertyGridControl.ShowToolStrip = true;
			this._propertyGridControl.Size = new System.Drawing.Size(338, 405);
			this._propertyGridControl.TabIndex = 2;
			// 
			// splitContainer1
			// 
			this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.splitContainer1.Location = new System.Drawing.Point(3, 2);
			this.splitContainer1.Name = "splitContainer1";
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this._treeControl);
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this._propertyGridControl);
			this.splitContainer1.Size = new System.Drawing.Size(587, 405);
			this.splitContainer1.SplitterDistance = 245;
			this.splitContainer1.TabIndex = 3;
			// 
			// DataBaseManagerForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(593, 439);
			this.Controls.Add(this.splitContainer1);
			this.Controls.Add(this._closeBtn);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimizeBox = false;
			this.Name = "DataBaseManagerForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Менеджер баз данных";
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

	}
}

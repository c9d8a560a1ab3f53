/*
 * Shows a box's contact groups in a tree and lets the user pick one. Each group becomes a tree
 * root through an adapter item. Selecting a group sets SelectedContactGroup and enables the choose
 * button, which closes the dialog with OK, while cancel closes it with Cancel. The create button
 * opens the box's creation form, then rebuilds the tree.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Galmeria.Acad;
using Galmeria.Studio.Forms;
using Galmeria.Studio.Tree;
using Galmeria.Studio.WPF.TreeControl;

namespace Galmeria.OPS.Box
{
  internal sealed class BoxContactGroupViewerForm : Form
  {
    /// <summary>
    /// Tree item that takes its text, image and category from the wrapped contact group, so each
    /// root displays that group.
    /// </summary>
    private sealed class ContactGroupItem : ItemComposite
    {
      #region properties

      public ContactGroupItem(OpsBoxContactGroup contactGroup)
      {
        Cg = contactGroup;
      }

      public override string Text
      {
        get { return Cg.TitleName; }
      }

      public override Enum Image
      {
        get { return Cg.Image; }
      }

      public override string Category
      {
        get { return Cg.Category; }
      }

      public OpsBoxContactGroup Cg { get; private set; }

      #endregion
    }

    #region Constructors

    public BoxContactGroupViewerForm(OpsBox box)
    {
      InitializeComponent();
      _box = box;
      UpdateBox();
    }

    #endregion

    #region Methods

    /// <summary>
    /// Rebuilds from scratch, adding one root per child of type OpsBoxContactGroup, so calling it
    /// again after a creation picks up new groups.
    /// </summary>
    private void UpdateBox()
    {
      _treeControl.ClearTree();
      foreach (var contactGroups in _box.GetChildren<OpsBoxContactGroup>(typeof(OpsBoxContactGroup)))
      {
        _treeControl.AddRoot(new ContactGroupItem(contactGroups));
      }
      _treeControl.ExpandAll();
    }

    #endregion

    #region Eventhandlers

    private void _cancelBtn_Click(object sender, EventArgs e)
    {
      DialogResult = DialogResult.Cancel;
      Close();
    }

    private void _createContactGroup_Click(object sender, EventArgs e)
    {
      int result;
      _box.ShowCreateContactGroupForm(out result);
      // Choose stays disabled after the rebuild until SelectedItemChanged reports a
      // ContactGroupItem again.
      _chooseBtn.Enabled = false;
      UpdateBox();
    }

    private void _chooseBtn_Click(object sender, EventArgs e)
    {
      DialogResult = DialogResult.OK;
      Close();
    }

    private void _treeControl_SelectedItemChanged(object sender, EventArgs e)
    {
      // A selection that is not a ContactGroupItem, including no selection, clears the result and
      // disables choose, so choose is enabled only while a group is selected.
      var selectedItem = _treeControl.SelectedItem as ContactGroupItem;
      if (selectedItem == null)
      {
        _chooseBtn.Enabled = false;
        SelectedContactGroup = null;
        return;
      }
      _chooseBtn.Enabled = true;
      SelectedContactGroup = selectedItem.Cg;
    }
    #endregion

    #region ReadonlyFields

    /// <summary>
    /// Holds the group of the last selected item, for the caller to read after an OK result.
    /// </summary>
    public OpsBoxContactGroup SelectedContactGroup { get; private set; }

    #endregion

    #region Designer

    private IContainer components;
    private SaveFormPosition _saveFormPosition;
    private Button _createContactGroup;
    private Galmeria.Studio.Forms.TreeControl _treeControl;
    private Button _chooseBtn;
    private Button _cancelBtn;
    private OpsBox _box;
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Choose starts disabled, and the anchors let the tree stretch with the form while the buttons
    /// stay at the bottom.
    /// </summary>
    private void InitializeComponent()
    {
        components = new Container();
        _saveFormPosition = new SaveFormPosition( components );
        _treeControl = new Galmeria.Studio.Forms.TreeControl();
        _createContactGroup = new Button();
        _cancelBtn = new Button();
        _chooseBtn = new Button();
        SuspendLayout();
        // 
        // _saveFormPosition
        // 
        _saveFormPosition.OwnerForm = this;
        // 
        // _treeControl
        // 
        _treeControl.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom)
                    | AnchorStyles.Left)
                    | AnchorStyles.Right;
        _treeControl.EditTextOnF2 = false;
        _treeControl.Location = new System.Drawing.Point(0, 1);
        _treeControl.Name = "_treeControl";
        _treeControl.PropertyGrid = null;
        _treeControl.SelectionMode = SelectionModeEnum.Single;
        _treeControl.ShowColapseChildrenButton = false;
        _treeControl.ShowImages = true;
        _treeControl.ShowItemImage = true;
        _treeControl.ShowNodeToolTips = true;
        _treeControl.Size = new System.Drawing.Size(370, 282);
        _treeControl.Sorting = Galmeria.Studio.WPF.TreeControl.SortOrder.None;
        _treeControl.SortTable = null;
        _treeControl.TabIndex = 7;
        _treeControl.CheckBoxes = true;
        _treeControl.SelectedItemChanged += new EventHandler(_treeControl_SelectedItemChanged);
        // 
        // _createContactGroup
        // 
        _createContactGroup.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        _createContactGroup.Location = new System.Drawing.Point(0, 289);
        _createContactGroup.Name = "_createContactGroup";
        _createContactGroup.Size = new System.Drawing.Size(166, 23);
        _createContactGroup.TabIndex = 8;
        _createContactGroup.Text = "Создать группу контактов";
        _createContactGroup.UseVisualStyleBackColor = true;
        _createContactGroup.Click += new EventHandler(_createContactGroup_Click);
        // 
        // _cancelBtn
        // 
        _cancelBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        _cancelBtn.Location = new System.Drawing.Point(295, 289);
        _cancelBtn.Name = "_cancelBtn";
        _cancelBtn.Size = new System.Drawing.Size(75, 23);
        _cancelBtn.TabIndex = 9;
        _cancelBtn.Text = "Отмена";
        _cancelBtn.UseVisualStyleBackColor = true;
        _cancelBtn.Click += new EventHandler(_cancelBtn_Click);
        // 
        // _chooseBtn
        // 
        _chooseBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        _chooseBtn.Enabled = false;
        _chooseBtn.Location = new System.Drawing.Point(214, 289);
        _chooseBtn.Name = "_chooseBtn";
        _chooseBtn.Size = new System.Drawing.Size(75, 23);
        _chooseBtn.TabIndex = 10;
        _chooseBtn.Text = "Выбрать";
        _chooseBtn.UseVisualStyleBackColor = true;
        _chooseBtn.Click += new EventHandler(_chooseBtn_Click);
        // 
        // BoxContactGroupViewerForm
        // 
        AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new System.Drawing.Size(371, 315);
        Controls.Add( _chooseBtn );
        Controls.Add( _cancelBtn );
        Controls.Add( _createContactGroup );
        Controls.Add( _treeControl );
        MinimizeBox = false;
        MinimumSize = new System.Drawing.Size(387, 353);
        Name = "BoxContactGroupViewerForm";
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        Text = "Выбор группы контактов";
        ResumeLayout( false );
    }

    #endregion
  }
}

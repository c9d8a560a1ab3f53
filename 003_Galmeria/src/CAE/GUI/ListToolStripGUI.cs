/*
 * Shows the items of an IList as names in a list box, with add and delete buttons on a tool strip.
 * SetList stores the list and item type and rebuilds the names; it has to be called before the
 * buttons are used, since both work on the stored list. Each name comes from GetItemName when set,
 * otherwise from ToString, in list order, so a list box index is also a list index. Selecting a
 * name enables the delete button and raises SelectedIndexChanged with the item wrapped in an
 * ObjectArg.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Galmeria.Platform;
using Galmeria.Studio;
using Galmeria.Acad;
using Galmeria.Kit;

namespace Galmeria.CAE.GUI {
    public partial class ListToolStrip : UserControl {
        #region delegate
        public delegate Object AddItemFunc();
        public delegate String DeleteItemFunc(System.Collections.IList list,Object itemForDelete);
        public delegate String ItemNameFunc(Object obj);
        #endregion

        #region variables
        private List<String> _stringList = new List<String>();
        private System.Collections.IList _objectList;
        private Type _typeOfItem = null;
        private ToolStripButton _addButton;
        private ToolStripButton _deleteButton;
        public ItemNameFunc GetItemName;
        public AddItemFunc AddItem;
        public DeleteItemFunc DeleteItem;
        #endregion

        #region event
        public event EventHandler SelectedIndexChanged;
        public event EventHandler DeleteBtnClick;
		
		/// <summary>
		/// Raises DeleteBtnClick; the delete button's Click is bound to the two-parameter overload
		/// below, which does not call this one.
		/// </summary>
		public void OnDeleteBtnClick(EventArgs e) {
            if(DeleteBtnClick!=null)
                DeleteBtnClick(this, e);
        }
        #endregion

        #region property
        public ToolStripButton AddButton {
            get { return _addButton; }
        }

        public ToolStripButton DeleteButton {
            get { return _deleteButton; }
        } 

        public bool ToolStripVisible { set { _toolStrip.Visible = value; } }
        #endregion

        #region constructor
        public ListToolStrip() {
            InitializeComponent();

            _addButton = new ToolStripButton();
            _addButton.Image = ImageCache.GetImage(Images.Flag);
            _toolStrip.Items.Add(_addButton);
            _addButton.Click += new System.EventHandler(OnAddBtnClick);

            _deleteButton = new ToolStripButton();
            _deleteButton.Image = ImageCache.GetImage(Images.Remove);
            _toolStrip.Items.Add(_deleteButton);
            _deleteButton.Click += new System.EventHandler(OnDeleteBtnClick);
        }
        #endregion

        #region public method
        public void SetList(System.Collections.IList list,Type itemOfType) {
            _objectList = list;
            _stringList.Clear();
            _typeOfItem = itemOfType;
            UpdateView();
        }
        #endregion
        #region private method
        private void OnAddBtnClick(object sender,EventArgs arg) {
            // A new item comes from the AddItem callback when set, where a null result cancels the
            // add; otherwise from the parameterless constructor of the stored item type via
            // reflection, or a plain Object if no type was given. It is then appended, the names
            // rebuilt, and the item selected.
            Object newItem=null;
            if(AddItem==null) {
                if(_typeOfItem==null) {
                    newItem=new Object();
                    _objectList.Add(newItem);
                } else {
                    newItem=_typeOfItem.Assembly.CreateInstance(_typeOfItem.FullName);
                    _objectList.Add(newItem);
                }
            } else {
                newItem=AddItem();
                if(newItem==null) {
                    return;
                }
                _objectList.Add(newItem);
            }
            UpdateView();
            SelectedItem=newItem;
        }

        private void UpdateView() {
            _stringList.Clear();
            // Delete stays disabled after each rebuild until an item is selected again.
            _deleteButton.Enabled=false;
            foreach(Object obj in _objectList) {
                if(GetItemName!=null) {
                    _stringList.Add(GetItemName(obj));
                } else {
                    _stringList.Add(obj.ToString());
                }
            }
            _listBox.Items.Clear();
            _listBox.Items.AddRange(_stringList.ToArray());
        }

        private void OnDeleteBtnClick(object sender,EventArgs arg) {
            Object item=SelectedItem;
            if(item==null) {
                return;
            }
            // Without a DeleteItem callback the item is removed from the list directly; with one,
            // removal is left to the callback.
            if(DeleteItem==null) {
                _objectList.Remove(item);
            } else {
                DeleteItem(_objectList,item);
            }
            UpdateView();
        }
        #endregion

        #region public property
        public bool AddBtnEnable {
            set { _addButton.Enabled=value; }
        }
        public bool DeleteBtnEnable {
            set { _deleteButton.Enabled=value; }
        }
        public Object SelectedItem {
            get {
                // A negative index means nothing is selected and yields null.
                int index=_listBox.SelectedIndex;
                if(index<0||index>_objectList.Count) {
                    return null;
                }
                Object item=_objectList[index];
                return item;
            }
            set {
                if(value==null) {
                    return;
                }
                // Setting SelectedIndex fires the list box's SelectedIndexChanged when the index
                // changes, so selecting an item from code raises this control's
                // SelectedIndexChanged too; an item not in the list is ignored.
                int index=_objectList.IndexOf(value);
                if(index>=0&&index<_objectList.Count) {
                    _listBox.SelectedIndex=index;
                    _deleteButton.Enabled=true;
                }
            }
        }
        #endregion

        private void _listBox_SelectedIndexChanged(object sender,EventArgs e) {
            Object item = SelectedItem;
            if(item==null) {
                return;
            }
            _deleteButton.Enabled=true;
            ObjectArg arg=new ObjectArg(item);
            if(SelectedIndexChanged!=null)
                SelectedIndexChanged(this,arg);
        }
    }
}

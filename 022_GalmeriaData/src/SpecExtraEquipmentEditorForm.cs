using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Galmeria.Reflection;
using Galmeria.Studio.Forms;
using Galmeria.Studio.Tree;

namespace Galmeria.Data
{
    /// <summary>
    /// Edits the extra equipment of a specification: database objects with their quantities,
    /// grouped by table. Add picks an object of the active database (none of the tables marked
    /// INotSpecExtraEquipment), Remove drops the selected one, the grid edits the quantity.
    /// </summary>
    class SpecExtraEquipmentEditorForm : Form
    {
        private readonly TreeControl _treeControl;
        private readonly PropertyGridControl _propertyGridControl;
        private readonly ItemComposite _root = new ItemComposite { Text = "Дополнительное оборудование", IsCategorized = false };
        private IDataSource _dataSource;

        public SpecExtraEquipmentEditorForm()
        {
            Text = "Дополнительное оборудование";
            Width = 700;
            Height = 500;
            StartPosition = FormStartPosition.CenterParent;

            _treeControl = new TreeControl { Dock = DockStyle.Fill };
            // The grid is assigned on the next line. This handler runs only on a selection change,
            // after the constructor.
            _treeControl.SelectedItemChanged += (sender, e) => _propertyGridControl.SelectObject(_treeControl.SelectedItem as IItemObject);
            _propertyGridControl = new PropertyGridControl { Dock = DockStyle.Fill };

            var split = new SplitContainer { Dock = DockStyle.Fill };
            split.Panel1.Controls.Add(_treeControl);
            split.Panel2.Controls.Add(_propertyGridControl);

            var addButton = new Button { Text = "Добавить", Dock = DockStyle.Left };
            addButton.Click += (sender, e) => AddSelected();
            var removeButton = new Button { Text = "Удалить", Dock = DockStyle.Left };
            removeButton.Click += (sender, e) => RemoveSelected();
            var okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            // The last added button docks first, so OK sits at the right, Add is leftmost, and
            // Remove is to its right.
            buttons.Controls.Add(removeButton);
            buttons.Controls.Add(addButton);
            buttons.Controls.Add(okButton);

            // The split is added before the bottom panel, so the panel keeps its strip and the
            // split fills the rest.
            Controls.Add(split);
            Controls.Add(buttons);
            AcceptButton = okButton;
        }

        /// <summary>
        /// The root is added to the tree here, so this is meant for one call per form. Each object
        /// is listed once, with its first count.
        /// </summary>
        public void SetExtraEquip(Dictionary<IDataObject, int> extraEquip, IDataSource dataSource)
        {
            _dataSource = dataSource;
            foreach (var pair in extraEquip)
                AddItem(pair.Key, pair.Value);
            _treeControl.AddRoot(_root);
            _treeControl.ExpandAll();
        }

        public Dictionary<IDataObject, int> GetExtraEquip()
        {
            var result = new Dictionary<IDataObject, int>();
            // Only entries under table groups are returned, one count per data object.
            foreach (var table in _root.Children.OfType<SpecExtraEquipTableItem>())
                foreach (var item in table.Children.OfType<SpecExtraEquipObjectItem>())
                    result[item.DataObject] = item.Count;
            return result;
        }

        private void AddItem(IDataObject dataObject, int count)
        {
            var typedSource = dataObject.DataTypedSource;
            // Groups are matched by the typed source's Name, so two sources with one name share a
            // group.
            var table = _root.Children.OfType<SpecExtraEquipTableItem>().FirstOrDefault(t => t.Name == typedSource.Name);
            if (table == null)
            {
                table = new SpecExtraEquipTableItem(typedSource);
                _root.Children.Add(table);
            }
            // An object already listed keeps its count, and picking it again with Add does not
            // reset it to 1.
            if (!table.HasObject(dataObject))
                table.Children.Add(new SpecExtraEquipObjectItem(dataObject) { Count = count });
        }

        private void AddSelected()
        {
            // Until SetExtraEquip gives a data source, Add does nothing.
            if (_dataSource == null)
                return;
            var dataObject = _dataSource.UserSelect(obj => !(obj is INotSpecExtraEquipment));
            if (dataObject != null)
                AddItem(dataObject, 1);
        }

        private void RemoveSelected()
        {
            var item = _treeControl.SelectedItem as SpecExtraEquipObjectItem;
            // Only entries are removed, never a table group or the root.
            if (item == null || item.Parent == null)
                return;
            var table = item.Parent;
            table.Children.Remove(item);
            // A group left empty is removed too, so no empty tables stay in the tree.
            if (table.Children.Count == 0 && table.Parent != null)
                table.Parent.Children.Remove(table);
        }
    }
}

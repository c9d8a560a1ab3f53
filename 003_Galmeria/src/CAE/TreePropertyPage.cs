/*
 * A user control that pairs a tree of objects with a property grid. SetRoot adds a root to the
 * tree and expands it. Each tree selection change passes the selected object to the grid. The
 * filter and selection set from outside are handed to the tree.
 */
using Galmeria.Acad;
using Galmeria.CAE.GUI.TreeAcadObject;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Galmeria.Studio.Forms;
using Galmeria.Studio.Tree;

namespace Galmeria.CAE
{
	public partial class TreePropertyPage : UserControl
	{
		public TreePropertyPage()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

            _explorerTree.ShowItemImage = true;
		}

		public void SetRoot( IAcadObject item)
		{
            _explorerTree.AddRoot(item);
            _explorerTree.ExpandAll();
		}

		/// <summary>
		/// Hidden from designer serialization, so the grid is not written into the hosting form's
		/// designer code.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public PropertyGridControl PropertyGrid
		{
			get { return _propertyGridControl; }
		}
		private void _explorerTree_SelectedItemChanged(object sender, EventArgs e)
		{
			IAcadObject item = _explorerTree.SelectedItem;
            // Both branches pass the tree's current selection, so a null selection is passed on as
            // well.
            if(item==null)
                _propertyGridControl.SelectObject(_explorerTree.SelectedItem);
            else _propertyGridControl.SelectObject(item);
		}

		public IAcadObject TreeSelectedItem
		{
			get { return _explorerTree.SelectedItem; }
		}

		internal void SetFilter(System.Predicate<IItem> filter)
		{
			_explorerTree.Filter = filter;
		}

		internal void SelectObject(IAcadObject item)
		{
			_explorerTree.SelectedItem = item;
		}
	}
}

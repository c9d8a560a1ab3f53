/*
 * Holds the root view models of a tree control as an observable collection, and builds each model
 * and its subtree from an IItem before adding it. Removing one root or clearing the collection
 * unsubscribes the affected models through the overridden hooks. Roots are located by IsItemEquals
 * rather than by reference.
 */
using System.Collections.ObjectModel;
using Galmeria.Studio.Tree;
using Galmeria.Studio.WPF.TreeControl.ViewModel;
using Galmeria.Utils;

namespace Galmeria.Studio.WPF.TreeControl
{
	class TreeViewData : ObservableCollection<ItemViewModel>
	{
		public TreeViewData()
		{
			DiagnosticsService.AddRef(this);
		}

		protected override void ClearItems()
		{
			foreach (ItemViewModel item in this)
			{
				item.UnsubscribeEvent();
			}
			base.ClearItems();
		}

		protected override void RemoveItem(int index)
		{
			this[index].UnsubscribeEvent();
			base.RemoveItem(index);
		}

		public void AddRoot(IItem root, TreeControl treeControl)
		{
			ItemViewModel model = ItemViewModel.CreateItemViewModel(root, treeControl);
			model.BuildViewModel();
			// With ascending or descending sort, a composite root is placed in sorted position and
			// not appended. Other roots are always appended.
			if (treeControl.Sorting == SortOrder.ASCENDING || treeControl.Sorting == SortOrder.DESCENDING)
				if (model is ItemCompositeViewModel)
				{
					(model as ItemCompositeViewModel).AddNodeToCollection(this, model);
					return;
				}

			Add(model);
		}

		public void RemoveRoot(IItem item)
		{
			foreach (ItemViewModel model in this)
			{
				// Only the first matching root is removed.
				if (model.IsItemEquals(item))
				{
					Remove(model);
					model.UnsubscribeEvent();
					break;
				}
			}
		}

		public void InsertRoot(int index, IItem root, TreeControl treeControl)
		{
			ItemViewModel model = ItemViewModel.CreateItemViewModel(root, treeControl);
			model.BuildViewModel();
			Insert(index, model);
		}

		public void AddRootAfter(IItem root, IItem addAfter, TreeControl treeControl)
		{
			int index = -1;
			// The loop has no break, so with several matches the new root follows the last one.
			// Without a match the root goes through AddRoot and may be sorted; with a match it is
			// inserted directly, whatever the sort order.
			for (int i = 0; i < Count; i++)
			{
				if (this[i].IsItemEquals(addAfter))
				{
					index = i;
				}
			}
			if (index == -1)
			{
				AddRoot(root, treeControl);
			}
			else
			{
				InsertRoot(index + 1, root, treeControl);
			}
		}
	

		public void MoveItem(IItem item, bool moveUp)
		{
			int index = -1;
			for (int i = 0; i < Count; i++)
			{
				ItemViewModel model = this[i];
				if (model.IsItemEquals(item))
				{
					index = i;
				}
			}
			if (index == -1)
			{
				return;
			}
			// An end item moving outward stays put: nothing happens at index 0 moving up or at the
			// last index moving down. In a list of 3, index 1 moving up goes to 0.
			if ((index > 0))
			{
				if (moveUp)
				{
					this.Move(index, index - 1);
				}
			}
			if ((index < this.Count - 1))
			{
				if (!moveUp)
				{
					this.Move(index, index + 1);
				}
			}
			
		}
	}
}

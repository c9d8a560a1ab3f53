/*
 * A WinForms list view that mirrors a collection of IItem objects, one ListControlItem per item
 * that passes the optional Filter. Setting Items detaches from the previous collection, fills the
 * view, then follows the collection's change events to add, insert, remove, clear or rebuild rows.
 * Each row keeps its text, name and tooltip in step with its item through weak property-change
 * listeners, and keeps its check state in step through the item's CheckedChanged event. Selection
 * flows both ways: selecting a row sets SelectedItem, and setting SelectedItem selects its row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Galmeria.Studio.Tree;
using Galmeria.Studio;
using Galmeria.Platform;

namespace Galmeria.Studio.Forms
{
	public class ListControl : UserControl
	{
		/// <summary>
		/// A list row bound to one IItem; Init must run after the row's text is set, and Free
		/// detaches it before the row is dropped.
		/// </summary>
		class ListControlItem : ListViewItem, System.Windows.IWeakEventListener
		{
			IItem		_item;
			EventHandler _checkedChangedEvent;
			private ICheckable _checkable;
			private bool _setChecked;

			public ListControlItem(IItem item)
			{
				Item = item;
			}

			public IItem Item
			{
				get { return _item; }
				set { _item = value; }
			}

			public void Init()
			{
				if (_item == null)
					return;
				try
				{
					PropertyChangedEventManager.AddListener(_item, this, "Text");
					PropertyChangedEventManager.AddListener(_item, this, "Name");
					// The third listener is for a property named "Decsription", the exact string
					// ReceiveWeakEvent compares against.
					PropertyChangedEventManager.AddListener(_item, this, "Decsription");
				}
				catch (NotImplementedException)
				{
					// Mono's WindowsBase has no PropertyChangedEventManager: there the item keeps the text it was listed with.
				}
				_checkable = Item as ICheckable;
				if (_checkable != null)
				{
					// Copies the item's state before subscribing, so the row starts out matching
					// its item.
					Checked = _checkable.IsChecked;
					_checkedChangedEvent = new EventHandler(_checkable_CheckedChanged);
					_checkable.CheckedChanged += _checkedChangedEvent;
				}
			}

			#region IWeakEventListener Members

			/// <summary>
			/// Returning true tells the manager the event was handled; any other manager or
			/// argument type returns false.
			/// </summary>
			public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
			{
				if (managerType == typeof(PropertyChangedEventManager))
				{
					PropertyChangedEventArgs eventArgs = e as PropertyChangedEventArgs;
					if (eventArgs != null)
					{
						if (eventArgs.PropertyName == "Text")
							_item_TextChanged();
						if (eventArgs.PropertyName == "Name")
							_item_NameChanged();
						if (eventArgs.PropertyName == "Decsription")
							_item_DecsriptionChanged();
						return true;
					}
				}
				return false;
			}

			/// <summary>
			/// Reacts to changes made on the item's side. When the flag is already set, this change
			/// echoes one this object made in OnCheckedChanged, so the flag is cleared and nothing
			/// is copied back. Otherwise the flag is raised while Checked is set, so an echo
			/// coming back through OnCheckedChanged during that assignment is swallowed once.
			/// </summary>
			private void _checkable_CheckedChanged(object sender, EventArgs eventArgs)
			{
				if (_setChecked)
				{
					_setChecked = false;
					return;
				}
				_setChecked = true;
				Checked = _checkable.IsChecked;
				_setChecked = false;
			}

			private void _item_DecsriptionChanged()
			{
				ToolTipText = _item.Description;
			}

			private void _item_NameChanged()
			{
				Name = _item.Name;
			}

			private void _item_TextChanged()
			{
				Text = _item.Text;
			}

			#endregion

			public void Free()
			{
				if (_item == null)
					return;
				// The property listeners are held weakly by the manager, so only the strong
				// CheckedChanged subscription is undone here.
				ICheckable checkable = _item as ICheckable;
				if (checkable != null)
                    checkable.CheckedChanged -= _checkedChangedEvent;
				_item = null;
			}

			/// <summary>
			/// When the flag is set, this change came from _checkable_CheckedChanged assigning
			/// Checked, so it is cleared and not written back. Otherwise the flag is raised before
			/// IsChecked is written, so the item's echoing CheckedChanged is dropped once.
			/// </summary>
			public void OnCheckedChanged()
			{
				if (_checkable != null)
				{
					if (_setChecked)
					{
						_setChecked = false;
						return;
					}
					_setChecked = true;
					_checkable.IsChecked = Checked;
				}
			}
		}
		/// <summary>
		/// Two caches filled in step so that one image index means the same picture in both; slot 0
		/// is the Unknown image.
		/// </summary>
		ImageListCache				_imagesSmall;
		ImageListCache				_imagesLarge;
		IItemCollection<IItem>		_itemCollection;
		EventHandler<ItemCollectionChangeEventArgs>	_collectoinChangeEvent;
		Predicate<IItem>			_filter;

		List<IItem>					_selectedItems = new List<IItem>();
		IItem						_selectedItem;

		private IContainer			components;
		private ImageList			_smallImageList;
		private ImageList			_largeImageList;
		private System.Windows.Forms.ListView			_listView;
		private ColumnHeader		_textColumnHeader;
		private ToolStripContainer	_toolBar;


		public ListControl()
		{
			InitializeComponent();

			// The Unknown image goes first in both caches, which is why CreateItem can use
			// ImageIndex 0 as its default.
			_imagesSmall = new ImageListCache(_smallImageList);
			_imagesSmall.Add(ImageCache.GetImage(Images.Unknown));
			_imagesLarge = new ImageListCache(_largeImageList);
			_imagesLarge.Add(ImageCache.GetImage(Images.Unknown));
            // The same delegate is used for += in Init and -= in Free.
            _collectoinChangeEvent = CollectionChanged;
        }

		public ToolStripContainer ToolBar
		{
			get { return _toolBar; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ToolStripContainer ToolStripContainer
		{
			get { return _toolBar; }
		}


		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public System.Windows.Forms.ListView ListView
		{
			get { return _listView; }
		}


		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IItemCollection<IItem> Items
		{
			get { return _itemCollection; }
			set
			{
				// Free clears the view and unsubscribes from the old collection before the new one
				// is filled; assigning null leaves the view empty.
				Free();
				_itemCollection = value;
				Init();
			}
		}

		/// <summary>
		/// Fills the view from a one-off sequence without subscribing to change events; Filter
		/// still applies to each item.
		/// </summary>
		public void SetItems(IEnumerable<IItem> items)
		{
			ClearList();
			foreach (IItem item in items)
				AddItem(item);
		}

		public void SelectFirstItem()
		{
			if (_listView.Items.Count > 0)
				_listView.Items[0].Selected = true;
		}

		private void Init()
		{
			if (_itemCollection == null)
				return;
			FillList();
            _itemCollection.CollectionChanged += _collectoinChangeEvent;
		}

		private void FillList()
		{
			_listView.BeginUpdate();
			foreach (IItem item in _itemCollection)
				AddItem(item);
			_listView.EndUpdate();
		}

		public void Free()
		{
			if (_itemCollection == null)
				return;
			ClearList();
            _itemCollection.CollectionChanged -= _collectoinChangeEvent;
            _itemCollection = null;
        }

		public void ClearList()
		{
			foreach (ListControlItem li in _listView.Items)
				li.Free();
			_listView.Items.Clear();
		}

		/// <summary>
		/// A new filter is not applied to rows already shown; it only affects items added or
		/// inserted later.
		/// </summary>
		public Predicate<IItem> Filter
		{
			get { return _filter; }
			set { _filter = value; }
		}

		private ListViewItem AddItem(IItem item)
		{
			if ((Filter != null) && (!Filter(item)))
				return null;
			ListViewItem lvItem = CreateItem(item);
			_listView.Items.Add(lvItem);
			
			return lvItem;
		}

		/// <summary>
		/// With a filter, the collection index is mapped to a row index by counting the earlier
		/// collection items that have rows. For example, inserting at index 3 when only items 0 and
		/// 2 are shown puts the row at index 2.
		/// </summary>
		private ListViewItem InsertItem(int index, IItem item)
		{
			if ((Filter != null) && (!Filter(item)))
				return null;
			ListViewItem lvItem = CreateItem(item);
			if (Filter != null)
			{
				int shown = 0;
				for (int i = 0; i < index; i++)
					if (FindListItem(_itemCollection[i]) != null)
						shown++;
				index = shown;
			}
			_listView.Items.Insert(index, lvItem);
			return lvItem;
		}

		/// <summary>
		/// Linear search by reference; each row in the view must be a ListControlItem, or the
		/// foreach cast throws.
		/// </summary>
		private ListControlItem FindListItem(IItem item)
		{
			if (item == null)
				return null;
			foreach (ListControlItem lvItem in ListView.Items)
				if (lvItem.Item == item)
					return lvItem;
			return null;
		}

		private void RemoveItem(IItem item)
		{
			ListControlItem clrItem = FindListItem(item);
			if (clrItem == null)
				return;
			clrItem.Free();
			ListView.Items.Remove(clrItem);
		}

		private void RefreshList()
		{
			ClearList();
			FillList();
		}

		/// <summary>
		/// Overrides must still return a ListControlItem, since ClearList, FindListItem and HitTest
		/// cast every row to that type.
		/// </summary>
		protected virtual ListViewItem CreateItem(IItem item)
		{
			ListControlItem lvItem = new ListControlItem(item);
			lvItem.ImageIndex = 0;
			if (item.Image != null)
			{
				// An item has a single ImageIndex. Adding each image to both caches in the same
				// order keeps one index valid for both small and large icons.
				// The same picture as the WPF side's, read without WPF (a WPF type named here would keep the list from loading under Mono).
				lvItem.ImageIndex = _imagesSmall.Add(ImageCache.GetImage(item.Image));
				_imagesLarge.Add(ImageCache.GetImage(item.Image));
			}
			lvItem.Text = item.Text;
			lvItem.Name = item.Name;
			lvItem.ToolTipText = item.Description;
			// The group is assigned only here, so turning ShowGroups on later leaves existing
			// items ungrouped.
			if (ShowGroups)
				lvItem.Group = GetGroup(item.Category);
			lvItem.Init();
			return lvItem;
		}

		/// <summary>
		/// Groups are looked up by key and created on first use with the category as both key and
		/// header.
		/// </summary>
		private ListViewGroup GetGroup(string category)
		{
			ListViewGroup lvg = _listView.Groups[category];
			if (lvg == null)
			{
				lvg = new ListViewGroup(category, category);
				_listView.Groups.Add(lvg);
			}
			return lvg;
		}

		/// <summary>
		/// Actions not listed here leave the view unchanged.
		/// </summary>
		private void CollectionChanged(object sender, ItemCollectionChangeEventArgs eventArgs)
		{
			switch (eventArgs.Action)
			{
				case ItemCollectionChangeAction.Add:
					AddItem(eventArgs.Element);
					break;
				case ItemCollectionChangeAction.Remove:
					RemoveItem(eventArgs.Element);
					break;
				case ItemCollectionChangeAction.Clear:
					ClearList();
					break;
				case ItemCollectionChangeAction.Insert:
					InsertItem(eventArgs.Index, eventArgs.Element);
					break;
				case ItemCollectionChangeAction.Refresh:
					RefreshList();
					break;
			}
		}

	    /// <summary>
	    /// The larger index is made index1 so that the first Remove and Insert work at the higher
	    /// position before the lower one is touched. For indices 1 and 3, the item at 3 is handled
	    /// first, then the item at 1. The view follows through the collection's change events.
	    /// </summary>
	    public void SwapItems(int index1, int index2)
		{
            if (index1 < index2)
            {
                int t = index1;
                index1 = index2;
                index2 = t;
            }
            IItem item = _itemCollection[index1];
            IItem item1 = _itemCollection[index2];
            _itemCollection.Remove(item);
            _itemCollection.Insert(index1, item1);
            _itemCollection.Remove(item1);
            _itemCollection.Insert(index2, item);
		}

		private void _listView_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
		{
			// Only selections are handled, so deselecting a row leaves SelectedItem at its
			// previous value.
			if (e.IsSelected)
				SelectedItem = (e.Item as ListControlItem).Item;
		}

		#region SelectedItem
		public event EventHandler SelectedItemChanged;

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IItem SelectedItem
		{
			get
			{
				return _selectedItem;
			}
			set
			{
				if (_selectedItem != value)
				{
					_selectedItem = value;
					// The event fires before the row is selected. Selecting the row raises
					// ItemSelectionChanged, which assigns the same value back, and the inequality
					// check makes that a no-op.
					OnSelectedItemChanged();
					ListControlItem item = FindListItem(_selectedItem);
					if ((item != null)&&(!item.Selected))
						item.Selected = true;
				}
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public List<IItem> SelectedItems
		{
			// Rebuilt from the view on each read and returned as the same list instance, which the
			// next read or assignment clears.
			get { FillSelectedItems(); return _selectedItems; }
			set
			{
				// Assigning null only empties the list and raises no event. If none of the items
				// have rows, _selectedItem keeps its old value, yet the event is still raised.
				_selectedItems.Clear();
				if (value != null)
				{
					foreach (IItem item in value)
					{
						ListControlItem li = FindListItem(item);
						if ((li != null) && (!li.Selected))
							li.Selected = true;
					}
					FillSelectedItems();
					if (_selectedItems.Count > 0)
						_selectedItem = _selectedItems[0];
					OnSelectedItemChanged();
				}
			}
		}

		private void FillSelectedItems()
		{
			_selectedItems.Clear();
			foreach (ListControlItem li in _listView.SelectedItems)
				_selectedItems.Add(li.Item);
		}

		protected virtual void OnSelectedItemChanged()
		{
			if (SelectedItemChanged != null)
				SelectedItemChanged(this, EventArgs.Empty);
		}
		#endregion

		public bool ShowGroups
		{
			get
			{
				return _listView.ShowGroups;
			}
			set
			{
				_listView.ShowGroups = value;
			}
		}

		public SortOrder Sorting
		{
			get
			{
				return _listView.Sorting;
			}
			set
			{
				_listView.Sorting = value;
			}
		}

		private bool showImages = true;
		public bool ShowImages
		{
			get
			{
				return showImages;
			}
			set
			{
				// Detaching the image lists hides icons but keeps the cached images, so
				// reattaching restores the same indices.
				showImages = value;
				if (showImages)
				{
					_listView.LargeImageList = _largeImageList;
					_listView.SmallImageList = _smallImageList;
				}
				else
				{
					_listView.LargeImageList = null;
					_listView.SmallImageList = null;
				}
			}
		}

		/// <summary>
		/// Takes coordinates in the list view's client area and returns null over empty space.
		/// </summary>
		public IItem HitTest(int x, int y)
		{
			ListViewHitTestInfo ti = _listView.HitTest(x, y);
			if (ti.Item == null)
				return null;
			return ((ListControlItem)ti.Item).Item;
		}

		protected override void Dispose(bool disposing)
		{
			// Free unsubscribes from the item collection and frees every row before the components
			// are disposed.
			if (disposing)
				Free();
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Designer setup: a single 150-pixel column, single selection, groups off and item
		/// tooltips on, with the list view filling the tool strip container's content panel.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			this._largeImageList = new ImageList(this.components);
			this._smallImageList = new ImageList(this.components);
			this._listView = new System.Windows.Forms.ListView();
			this._textColumnHeader = new ColumnHeader();
			this._toolBar = new ToolStripContainer();
			this._toolBar.ContentPanel.SuspendLayout();
			this._toolBar.SuspendLayout();
			this.SuspendLayout();
			// 
			// _largeImageList
			// 
			this._largeImageList.ColorDepth = ColorDepth.Depth32Bit;
			this._largeImageList.ImageSize = new Size(32, 32);
			this._largeImageList.TransparentColor = Color.Transparent;
			// 
			// _smallImageList
			// 
			this._smallImageList.ColorDepth = ColorDepth.Depth32Bit;
			this._smallImageList.ImageSize = new Size(16, 16);
			this._smallImageList.TransparentColor = Color.Transparent;
			// 
			// _listView
			// 
			this._listView.Columns.AddRange(new ColumnHeader[] {
				this._textColumnHeader});
			this._listView.Dock = DockStyle.Fill;
			this._listView.HideSelection = false;
			this._listView.LargeImageList = this._largeImageList;
			this._listView.Location = new Point(0, 0);
			this._listView.MultiSelect = false;
			this._listView.Name = "_listView";
			this._listView.ShowGroups = false;
			this._listView.ShowItemToolTips = true;
			this._listView.Size = new Size(321, 205);
			this._listView.SmallImageList = this._smallImageList;
			this._listView.TabIndex = 1;
			this._listView.UseCompatibleStateImageBehavior = false;
			this._listView.ItemSelectionChanged += new ListViewItemSelectionChangedEventHandler(this._listView_ItemSelectionChanged);
			// 
			// _textColumnHeader
			// 
			this._textColumnHeader.Text = "Наименование";
			this._textColumnHeader.Width = 150;
			// 
			// _toolBar
			// 
			this._toolBar.ContentPanel.Controls.Add(this._listView);
			this._toolBar.ContentPanel.Size = new Size(321, 205);
			this._toolBar.Dock = DockStyle.Fill;
			this._toolBar.Location = new Point(0, 0);
			this._toolBar.Name = "_toolBar";
			this._toolBar.Size = new Size(321, 230);
			this._toolBar.TabIndex = 2;
			this._toolBar.Text = "toolStripContainer1";
			// 
			// ListControl
			// 
			this.Controls.Add(this._toolBar);
			this.Name = "ListControl";
			this.Size = new Size(321, 230);
			this._toolBar.ContentPanel.ResumeLayout(false);
			this._toolBar.ResumeLayout(false);
			this._toolBar.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion
	}
}

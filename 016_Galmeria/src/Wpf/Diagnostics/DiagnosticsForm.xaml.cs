/*
 * A window that shows diagnostics from DiagnosticsService: average command statistics, a memory
 * summary string, and a tree of reference counts grouped by namespace segment. RootRefs makes one
 * top-level RefItem per first name segment. Setting each item's ItemText builds its children at
 * once, so the whole tree exists before it is shown. Filter text and the selected tab are static,
 * so both carry over to the next instance of the form. Typing in the filter queues a single
 * idle-priority pass that refreshes visibility and counts down the tree.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Threading;
using Galmeria.Utils;

namespace Galmeria.Wpf.Diagnostics
{
	internal partial class DiagnosticsForm
	{
		/// <summary>
		/// Static, so the chosen tab survives closing the window; the constructor restores it and
		/// SelectionChanged updates it.
		/// </summary>
		private static int _tabInd;

        public static DependencyProperty CommandAverageStatsProperty =
            DependencyProperty.Register("CommandAverageStats", typeof(ObservableCollection<CommandAverageDiagnosticInfo>), typeof(DiagnosticsForm));
        public ObservableCollection<CommandAverageDiagnosticInfo> CommandAverageStats
        {
            get { return (ObservableCollection<CommandAverageDiagnosticInfo>)GetValue(CommandAverageStatsProperty); }
            set { SetValue(CommandAverageStatsProperty, value); }
        }

        public static DependencyProperty TotalMemoryStatsProperty =
            DependencyProperty.Register("TotalMemoryStats", typeof(string), typeof(DiagnosticsForm));

        public DiagnosticsForm()
        {
            this.InitializeComponent();
            CommandAverageStats = DiagnosticsService.CommandAverageStats;
            TotalMemoryStats = DiagnosticsService.GetStatsString();
            _tabControl.SelectedIndex = _tabInd;
        }

        public static string Filter { get; set; }
        /// <summary>
        /// This is a case-insensitive substring match, and a null or empty Filter accepts every
        /// name. className must not be null, since ToLower is called on it.
        /// </summary>
        public static bool AcceptFilter(string className)
        {
            if (string.IsNullOrEmpty(Filter))
            {
              return true;
            }
			return className.ToLower().IndexOf(Filter.ToLower()) >= 0;
        }

        /// <summary>
        /// A new list is built on every read. Each type adds the text before its first dot, so
        /// "Galmeria.Utils.X" gives "Galmeria". Duplicates are skipped, so the first type with a
        /// given segment becomes the item's Type.
        /// </summary>
        public List<RefItem> RootRefs
        {
            get
            {
				// all types will be in root
            	List<RefItem> refItems = new List<RefItem>();
				foreach (KeyValuePair<Type, int> pair in DiagnosticsService.AllRefsCount)
				{
					string str = GetItemText(pair);
					if (refItems.Exists(refItem => refItem.ItemText == str))
						continue;
					
					var item = new RefItem();
					item.ItemText = str;
					item.Type = pair.Key;
					refItems.Add(item);
				}
				return refItems;
            }
        }
		private string GetItemText(KeyValuePair<Type, int> keyValuePair)
		{
			int i = keyValuePair.Key.FullName.IndexOf('.');
			return keyValuePair.Key.FullName.Substring(0, i);
		}
		
        public string TotalMemoryStats
        {
            get { return (string)GetValue(TotalMemoryStatsProperty); }
			set { SetValue(TotalMemoryStatsProperty, value); }
        }

    	private void _closeBtn_Click( object sender, RoutedEventArgs e )
    	{
			this.Close();
    	}

    	private void CheckBox_Checked( object sender, RoutedEventArgs e )
    	{
			// An unchecked or indeterminate box turns the service's GcCollect option off.
			DiagnosticsService.GcCollect = (sender as CheckBox).IsChecked ?? false;
    	}

		private void TabControl_SelectionChanged( object sender, SelectionChangedEventArgs e )
		{
			_tabInd = _tabControl.SelectedIndex;
		}

		private void ClearRefsButtonClick( object sender, RoutedEventArgs e )
		{
			DiagnosticsService.ClearRefs();
		}

		/// <summary>
		/// Holds the last queued filter pass; while it is not Completed, new text changes queue
		/// nothing more.
		/// </summary>
		private DispatcherOperation _filterOp;
		private void UpdateFilter()
		{
			// A pending pass reads the static Filter only when it runs, so skipping the extra
			// requests still applies the latest text.
			if( _filterOp != null &&
				_filterOp.Status != DispatcherOperationStatus.Completed)
				return;

			// ContextIdle priority delays the tree walk until the dispatcher is idle, so fast
			// typing does not walk the tree on every keystroke.
			_filterOp = Dispatcher.BeginInvoke( DispatcherPriority.ContextIdle,
				new Action( delegate
				{
					if( _refsTree == null )
						return;

					foreach( var item in _refsTree.Items )
					{
						var mi = item as RefItem;
						if( mi != null )
						{
							mi.UpdateVisibility();
						}
					}
				} ) );
		}

    	private void _refsFilter_TextChanged( object sender, TextChangedEventArgs e )
    	{
    		Filter = _refsFilter.Text;
			UpdateFilter();
    	}
		
		/// <summary>
		/// A tree node whose ItemText is a dotted prefix of type full names. Type is the first type
		/// found under that prefix and is used for leaf counts and filtering.
		/// </summary>
		public class RefItem : INotifyPropertyChanged
		{
			private string _itemText;
			public string ItemText
			{
				get
				{
					return _itemText;
				}
				set
				{
					_itemText = value;
					// Children depend on ItemText, so they are rebuilt on every set. This recurses
					// until a name with no further dot is reached.
					_children = GetChildren();
				}
			}

			public Type Type { get; set; }

			/// <summary>
			/// A leaf is visible when its type's full name passes the filter; an inner node is
			/// visible when any of its children is visible.
			/// </summary>
			public bool IsVisible
			{
				get
				{
					if (Children.Count == 0)
						return DiagnosticsForm.AcceptFilter(Type.FullName);

					foreach (var item in Children)
						if (item.IsVisible)
							return true;
					
					return false;
				}
			}

			/// <summary>
			/// A leaf asks the service for its type's count, while an inner node sums only its
			/// visible children, so the totals shrink as the filter narrows.
			/// </summary>
			public int RefCount
			{
				get
				{
					if (Children.Count == 0)
						return DiagnosticsService.RefsCount(Type);
					
					int count = 0;
					foreach( var item in Children )
						if (item.IsVisible)
							count += item.RefCount;
					
					return count;
				}
			}
			
			private List<RefItem> _children;
			public List<RefItem> Children
			{
				get
				{
					return _children;
				}
			}
			private List<RefItem> GetChildren()
			{
				List<KeyValuePair<Type, int>> childrenTypes =  DiagnosticsService.AllRefsCount
					.FindAll(keyValPair => keyValPair.Key.FullName.StartsWith(ItemText + "."));
				List<RefItem> refItems = new List<RefItem>();
				foreach (KeyValuePair<Type, int> pair in childrenTypes)
				{
					string str = GetItemText(pair);
					if (refItems.Exists(refItem => refItem.ItemText == str))
						continue;
					
					var item = new RefItem();
					item.ItemText = str;
					item.Type = pair.Key;
					refItems.Add(item);
				}
				return refItems;
			}
			/// <summary>
			/// Extends the prefix by one segment, splitting off the generic text from '[' first so
			/// that its dots are ignored. With ItemText "A", "A.B.C" gives name "B.C" with a dot at
			/// 1, so the result is "A.B". "A.List`1[X.Y]" gives name "List`1" with no dot, so the
			/// result is the full name.
			/// </summary>
			private string GetItemText(KeyValuePair<Type, int> keyValuePair)
			{
				int generic = keyValuePair.Key.FullName.IndexOf("[");
				string name;
				string genericType = string.Empty;
				if(generic >= 0)
				{
					genericType = keyValuePair.Key.FullName.Substring(generic);
					name = keyValuePair.Key.FullName.Substring(ItemText.Length + 1, generic - ItemText.Length - 1);
				}
				else
				{
					name = keyValuePair.Key.FullName.Substring(ItemText.Length + 1);
				}
				int i = name.IndexOf('.');
				string fullName;
				if (i > 0)
				{
					fullName = ItemText + "." + keyValuePair.Key.FullName.Substring(ItemText.Length + 1, i);
				}
				else
				{
					fullName = ItemText + "." + name + genericType;
				}
				return fullName;
			}
			
			public event PropertyChangedEventHandler PropertyChanged;
			private void InvokePropertyChanged(PropertyChangedEventArgs e)
			{
				PropertyChangedEventHandler handler = PropertyChanged;
				if (handler != null)
					handler(this, e);
			}

			/// <summary>
			/// Raises IsVisible first, and recurses only into visible nodes, so children of a
			/// hidden node are not refreshed. RefCount is raised last because its sum depends on
			/// the children's visibility under the new filter.
			/// </summary>
			public void UpdateVisibility()
			{
				InvokePropertyChanged(new PropertyChangedEventArgs("IsVisible"));

				if (IsVisible)
				{
					foreach (var visibilityChild in this.Children)
					{
						visibilityChild.UpdateVisibility();
					}
				}

				InvokePropertyChanged(new PropertyChangedEventArgs("RefCount"));
			}
		}

    	private void Window_Loaded( object sender, RoutedEventArgs e )
    	{
			// Filter is static, so a filter kept from an earlier opening of the window is applied
			// again here.
			if (!string.IsNullOrEmpty(Filter))
			{
				UpdateFilter();
			}

			// For each custom type, three columns go into the per-command grid (plain, BEFORE and
			// AFTER) and one goes into the averages grid.
			foreach (var costumType in DiagnosticsService.CustomTypesRefs)
			{
				_commandStats.Columns.Add(CreateCustomTypeColumn(costumType));
				_commandStats.Columns.Add(CreateCustomTypeColumn(costumType, CommandDiagnosticInfo.CustomTypeRefValType.BEFORE));
				_commandStats.Columns.Add(CreateCustomTypeColumn(costumType, CommandDiagnosticInfo.CustomTypeRefValType.AFTER));

				_commandAverageStats.Columns.Add(CreateCustomTypeColumn(costumType));
			}
    	}

		private DataGridColumn CreateCustomTypeColumn(Type customTypeRefCounter, object par)
		{
			var textBoxColumn = new DataGridTextColumn();
			// Builds an indexer binding path such as "[Ns.Type, BEFORE]", passing the type's full
			// name and the enum value's name to the row item's indexer.
			var b = new Binding(string.Format("[{0}, {1}]", customTypeRefCounter.FullName, par));
			textBoxColumn.Binding = b;
			textBoxColumn.Header = string.Format("{0} {1}", customTypeRefCounter.Name, par);
			return textBoxColumn;
		}

		private DataGridColumn CreateCustomTypeColumn(Type customTypeRefCounter)
		{
			var textBoxColumn = new DataGridTextColumn();
			var b = new Binding(string.Format("[{0}]", customTypeRefCounter.FullName));
			textBoxColumn.Binding = b;
			textBoxColumn.Header = customTypeRefCounter.Name;
			return textBoxColumn;
		}
	}
}

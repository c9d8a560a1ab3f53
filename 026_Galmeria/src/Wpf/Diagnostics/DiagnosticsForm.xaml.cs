 /*
  * Diagnostics window that shows data from DiagnosticsService: per-command average statistics and
  * a memory summary string, both read when the form is built, and a hierarchy of tracked reference
  * counts grouped by namespace. RootRefs builds the top level from the first dotted segment of
  * each tracked type name. Each RefItem then derives its own RefCount and Children on every read
  * by prefix-matching DiagnosticsService.AllRefsCount, so the hierarchy reflects the counts at the
  * moment it is read. The selected tab index is held in a static field, so a newly opened form
  * shows the tab that was last selected. DiagnosticsClassConvert cuts a dotted name down to its
  * last segment for display.
  */
 using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Galmeria.Utils;
using System.Collections.ObjectModel;

using Microsoft.Win32;

namespace Galmeria.Wpf.Diagnostics
{
    /// <summary>
    /// Логика взаимодействия для DiagnosticsForm.xaml
    /// </summary>
    internal partial class DiagnosticsForm : Window
    {
        public DiagnosticsForm()
        {
            InitializeComponent();

            this.CommandAverageStats = Galmeria.Utils.DiagnosticsService.CommandAverageStats;
            // The memory summary is a string taken once here, so it does not change while the form
            // stays open.
            this.TotalMemoryStats = Galmeria.Utils.DiagnosticsService.GetStatsString();

            // Restores the tab that was last selected in any instance of this form.
            _tabControl.SelectedIndex = _tabInd;
        }

        public static DependencyProperty CommandAverageStatsProperty
              = DependencyProperty.Register("CommandAverageStats", typeof(ObservableCollection<CommandAverageDiagnosticInfo>), typeof(DiagnosticsForm));
        public ObservableCollection<CommandAverageDiagnosticInfo> CommandAverageStats
        {
            get { return (ObservableCollection<CommandAverageDiagnosticInfo>)GetValue(CommandAverageStatsProperty); }
            set { SetValue(CommandAverageStatsProperty, value); }
        }

        public static DependencyProperty TotalMemoryStatsProperty
             = DependencyProperty.Register("TotalMemoryStats", typeof(string), typeof(DiagnosticsForm));
        public string TotalMemoryStats
        {
            get { return (string)GetValue(TotalMemoryStatsProperty); }
            set { SetValue(TotalMemoryStatsProperty, value); }
        }

        /// <summary>
        /// Builds a new list on each read, one node per distinct first name segment; for example,
        /// Galmeria.Utils.X, Galmeria.Wpf.Y and System.String give the roots Galmeria and System.
        /// </summary>
        public static List<RefItem> RootRefs
        {
            get
            {
                List<RefItem> rootList = new List<RefItem>();

                foreach (KeyValuePair<Type, int> keyValuePair in DiagnosticsService.AllRefsCount)
                {
                    string text = keyValuePair.Key.FullName.Substring(0, keyValuePair.Key.FullName.IndexOf('.'));
                    // The Exists check keeps one root per segment, however many types share it.
                    if (!rootList.Exists(delegate(RefItem refItem) { return refItem.ItemText == text; }))
                    {
                        RefItem node = new RefItem();
                        node.ItemText = text;
                        rootList.Add(node);
                    }
                }

                return rootList;
            }
        }

        private void _closeBtn_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Static, so the value is shared by all instances and survives closing the form.
        /// </summary>
        private static int _tabInd = 0;

        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            bool? isChecked = (sender as CheckBox).IsChecked;
            // An indeterminate (null) check state counts as unchecked.
            DiagnosticsService.GcCollect = isChecked.HasValue && isChecked.Value;

        }

        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            _tabInd = _tabControl.SelectedIndex;
        }

        private void ClearRefsButtonClick(object sender, RoutedEventArgs e)
        {
            Galmeria.Utils.DiagnosticsService.ClearRefs();
        }
    }

    /// <summary>
    /// A node in the reference hierarchy identified only by its dotted name prefix; its counts and
    /// children are recomputed from DiagnosticsService on every read.
    /// </summary>
    public class RefItem
    {
        public string ItemText { get; set; }

        /// <summary>
        /// Sums the counts of every tracked type under this prefix plus an exact match. For
        /// ItemText Galmeria.Wpf with Galmeria.Wpf.A=2, Galmeria.Wpf.Sub.B=3 and Galmeria.Wpfx.C=5,
        /// the result is 5, because the trailing dot excludes Galmeria.Wpfx.
        /// </summary>
        public int RefCount
        {
            get
            {
                int refCount = 0;

                List<KeyValuePair<Type, int>> matchingChildrenList = DiagnosticsService.AllRefsCount.FindAll(delegate(KeyValuePair<Type, int> keyValPair) { return keyValPair.Key.FullName.StartsWith(this.ItemText + "."); });
                // When no type matches exactly, List.Find returns a default pair whose Value is 0,
                // so the sum is unchanged.
                matchingChildrenList.Add(DiagnosticsService.AllRefsCount.Find(delegate(KeyValuePair<Type, int> keyValPair) { return keyValPair.Key.FullName == this.ItemText; }));
                foreach (KeyValuePair<Type, int> keyValuePair in matchingChildrenList)
                {
                    refCount += keyValuePair.Value;
                }

                return refCount;
            }
        }

        /// <summary>
        /// Returns one node per distinct next name segment below this prefix.
        /// </summary>
        public List<RefItem> Children
        {
            get
            {
                List<KeyValuePair<Type, int>> matchingChildrenList = DiagnosticsService.AllRefsCount.FindAll(delegate(KeyValuePair<Type, int> keyValPair) { return keyValPair.Key.FullName.StartsWith(this.ItemText + "."); });
                List<RefItem> childrenList = new List<RefItem>();

                int ind;
                foreach (KeyValuePair<Type, int> keyValuePair in matchingChildrenList)
                {
                    string text;
                    // The index is searched in the remainder after the prefix and its dot. For
                    // ItemText Galmeria and type Galmeria.Wpf.Diagnostics.DiagnosticsForm, the
                    // remainder is Wpf.Diagnostics.DiagnosticsForm, ind is 3, and the child is
                    // Galmeria.Wpf.
                    ind = keyValuePair.Key.FullName.Substring(this.ItemText.Length + 1).IndexOf('.');
                    if (ind > 0)
                    {
                        text = this.ItemText + "." + keyValuePair.Key.FullName.Substring(this.ItemText.Length + 1, ind);
                    }
                    else
                    {
                        text = this.ItemText + "." + keyValuePair.Key.FullName.Substring(this.ItemText.Length + 1);
                    }
                    if (!childrenList.Exists(delegate(RefItem refItem) { return refItem.ItemText == text; }))
                    {
                        RefItem node = new RefItem();
                        node.ItemText = text;
                        childrenList.Add(node);
                    }
                }

                return childrenList;
            }        
        }
    }

    /// <summary>
    /// One-way converter; for example, Galmeria.Wpf.Diagnostics becomes Diagnostics, a name without
    /// a dot is returned unchanged, and null stays null.
    /// </summary>
    class DiagnosticsClassConvert: IValueConverter
    {
        /// <summary>
        /// The converter keeps no state, so this single shared instance can serve every binding.
        /// </summary>
        private static DiagnosticsClassConvert _instance = new DiagnosticsClassConvert();
        public static DiagnosticsClassConvert Instance
        {
            get
            {
                return _instance;
            }
        }

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
                return null;

            // The value must be a string; any other type makes this cast throw.
            string typeFullName = (string)value;
            if (typeFullName.LastIndexOf(".") == -1)
                return typeFullName;

            return typeFullName.Substring(typeFullName.LastIndexOf(".") + 1);
        }

        /// <summary>
        /// Converting back is not supported, so the converter only works in one-way bindings.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}

/*
 * Value converter that maps a tree item to its category, for grouping in WPF bindings; conversion
 * runs one way only.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Galmeria.Studio.Tree;
using System.Collections.ObjectModel;

namespace Studio.Kit.WPF
{
    public class GroupByTypeConverter : IValueConverter
    {
        /// <summary>
        /// Display node with a label and nested folders; ToString returns the label, so a plain
        /// binding shows Text.
        /// </summary>
        private class Folder
        {
            public string Text { get; set; }

            private readonly ObservableCollection<Folder> _folders = new ObservableCollection<Folder>();

            public ObservableCollection<Folder> Folders
            {
                get
                {
                    return _folders;
                }
            }

            public override string ToString()
            {
                return Text;
            }
        }

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var item = value as ItemComposite;

            if (item != null)
            {
                // An ItemComposite that does not implement ICategoryProvider throws
                // InvalidCastException here; any other value, null included, yields null.
                return ((ICategoryProvider)item).Category;
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only source-to-target conversion is supported; writing back through a two-way
            // binding throws.
            throw new NotImplementedException();
        }

        #endregion
    }
}

/*
 * Converts between enum values and their titles for WPF bindings, using the items EnumManager
 * returns for T. Convert compares string forms, so the bound value may be the enum value itself or
 * a string equal to its ToString. ConvertBack compares titles exactly. Both return null for null
 * input or when nothing matches, and the first match wins.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Galmeria.Reflection;

namespace Galmeria.Studio.WPF.DataGridObjects
{
    public class EnumConverter<T> : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            var manager = EnumManager.GetEnumManager(typeof(T));
            foreach (EnumManager.EnumItem item in manager.Values)
            {
                if (item.Value.ToString() == value.ToString())
                {
                    return item.Title;
                }
            }

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            var manager = EnumManager.GetEnumManager(typeof(T));
            foreach (EnumManager.EnumItem item in manager.Values)
            {
                if (item.Title == value.ToString())
                {
                    return item.Value;
                }
            }

            return null;
        }
    }
}

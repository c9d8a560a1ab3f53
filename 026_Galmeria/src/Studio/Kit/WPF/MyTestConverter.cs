/*
 * Two WPF value converters. MyTestConverter returns its input unchanged in both directions, and
 * its shared Instance lets bindings use it without declaring a resource. IsCheckableConverter
 * turns a value into a bool.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Galmeria.Studio.Core;
using Galmeria.Studio.Tree;

namespace Studio.Kit.WPF
{
    public class MyTestConverter : IValueConverter
    {
        public static readonly MyTestConverter Instance = new MyTestConverter();
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }

    public class IsCheckableConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Returns true when the value does not implement ICheckable. A null value also yields
            // true.
            return !(value is ICheckable);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // There is no way back from a bool to an item, so this converter works only in one-way
            // bindings.
            throw new NotSupportedException();
        }
    }
}

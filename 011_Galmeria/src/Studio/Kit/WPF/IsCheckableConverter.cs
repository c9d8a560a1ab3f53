/*
 * Converts a bound value to a boolean for WPF bindings: true when the value does not implement
 * ICheckable, false when it does; converting back is refused.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Galmeria.Studio.Tree;

namespace Studio.Kit.WPF
{
    public class IsCheckableConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value is not ICheckable, so it yields true.
            return !(value is ICheckable);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}

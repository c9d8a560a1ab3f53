/*
 * One-way and reverse conversion between a WPF Color and a SolidColorBrush for bindings.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;

namespace Galmeria.Studio.WPF.DataGridObjects
{
    [ValueConversion(typeof(Color), typeof(Brush))]
    public class WpfColorToBrushConverter : IValueConverter
    {

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            if (value == null)
                return null;

            // Any non-null value that is not a Color throws InvalidCastException. Each call
            // creates a new brush.
            var color = (Color)value;
            var brush = new SolidColorBrush(color);

            return brush;
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // Only a SolidColorBrush converts back; any other brush or value yields null.
            var brush = value as SolidColorBrush;
            if (brush == null)
                return null;

            return brush.Color;
        }
        #endregion
    }
}

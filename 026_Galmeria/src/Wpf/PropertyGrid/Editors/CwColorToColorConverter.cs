using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using Galmeria.Utils;
using static GalvaRio.Utils;

namespace Galmeria.Wpf.PropertyGrid.Editors
{
    /// <summary>
    /// This converter converts <see cref="CwColor"/> to <see cref="Color"/>, and back.
    /// </summary>
    [ValueConversion(typeof(CwColor), typeof(Brush))]
    public class CwColorToColorConverter : IValueConverter
    {

        #region IValueConverter implementation

        /// <summary>
        /// Converts a cwColor value to a Color value.
        /// </summary>
        /// <returns>
        /// A than converted value. If the method returns null, the valid null value is used.
        /// </returns>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null stays null.
            if (value == null) return null;
            // Values that are neither text nor CwColor come out as white.
            Color resultColor = Colors.White;
            if (value is string)
                resultColor = CwColorConverter.Convert(SystemColors.ConvertToColor((string)value));
            else if (value is CwColor)
                resultColor = CwColorConverter.Convert((CwColor)value);
            return resultColor;
        }

        /// <summary>
        /// Converts a Color value to a cwColor value.
        /// </summary>
        /// <returns>
        /// A cwColor value that has been converted from a Color value.
        /// </returns>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Expects a boxed Color; null or any other type throws on unboxing.
            var color = (Color)value;
            return CwColorConverter.Convert(color);
        }

        #endregion
        /// <summary>
        /// Shared instance for use without declaring a resource; the converter keeps no state.
        /// </summary>
        public static readonly CwColorToColorConverter Instance = new CwColorToColorConverter();
    }
}

using System;
using System.Globalization;
using System.Windows.Data;

namespace Galmeria.Studio.WPF.DataGridObjects
{
    /// <summary>
    /// Despite the name and attribute, Convert takes a bool and produces text, and ConvertBack
    /// turns text back into a bool.
    /// </summary>
    [ValueConversion(typeof(string), typeof(bool))]
    public class StringToBooleanConverter : IValueConverter
    {
        #region IValueConverter Members

        #region Constants

        private const string Yes = "Да";

        private const string No = "Нет";

        #endregion Constants

        /// <summary>
        /// Конвертирует значение {true, false} в строку
        /// </summary>
        /// <param name="value">Обрабатываемое значение</param>
        /// <param name="targetType">Тип параметра</param>
        /// <param name="parameter">Параметр</param>
        /// <param name="culture">Култура</param>
        /// <returns>Если параметр равен true - Да, иначе Нет</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The cast throws for null or any non-bool value.
            return (bool)value ? Yes : No;
        }

        /// <summary>
        ///     Конвертирует выбранное значение в true или false.
        /// </summary>
        /// <param name="value">Обрабатываемое значение</param>
        /// <param name="targetType">Тип параметра</param>
        /// <param name="parameter">Параметр</param>
        /// <param name="culture">Култура</param>
        /// <returns>Если строка - Да, возвраащет true, иначе false.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Exact, case-sensitive match on the "yes" text; any other string becomes false, and
            // null throws on ToString.
            return value.ToString() == Yes ? true : false;
        }

        #endregion IValueConverter Members
    }
}

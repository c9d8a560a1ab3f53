using System;
using Galmeria.Utils;
using static GalvaRio.Utils;

namespace Galmeria
{
    /// <summary>
    /// Класс утверждений, аналог класса Assert из .NET Framework 
    /// с отображением
    /// диалога с информацией об ошибке для пользователя
    /// </summary>
    public class CwAssert
    {
        #region Методы
        
        /// <summary>
        /// Метод, вызываюзий Assert
        /// </summary>
        /// <param name="exprResult">Результат выполения выражения</param>
        public static void Assert(bool exprResult)
        {
            // On a false expression the dialog is shown first, then a plain Exception is thrown.
            // Callers can only catch it as Exception.
            if (!exprResult)
            {
                MessageBox.Show("Баг", "Ошибка(Galmeria.Assert)", BvMessageBoxButton.OK, BvMessageBoxImage.Error);
                throw new Exception("Ошибка(Galmeria.Assert)");
            }
        }

        /// <summary>
        /// Отображает диалог, о неотловленнои бгае в нашем ПО
        /// </summary>
        /// <param name="reportInfo">информация об ошибке для пользователя</param>
        public static void ErrorReport(string reportInfo)
        {
           // Only shows the dialog; nothing is thrown here.
           MessageBox.Show(reportInfo, "Информация об ошибке", BvMessageBoxButton.OK, BvMessageBoxImage.Asterisk);
        }

        /// <summary>
        /// Отображает диалог, о неотловленнои бгае в нашем ПО
        /// </summary>
        /// <param name="format">сообщение, котрое будет выдаваться пользователю</param>
        /// <param name="args">параметры формата</param>
        public static void ErrorReport(string format, params object[] args)
        {
            // string.Format throws FormatException when a placeholder index exceeds args. Literal
            // braces in format must be doubled.
            string str = string.Format(format, args);
            ErrorReport(str);
        }
        #endregion
    }
}

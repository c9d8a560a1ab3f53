/*
 * Shows failures to the user in WinForms message boxes. Assert also halts the caller by throwing,
 * while ErrorReport only shows the text and returns.
 */
using System;
using System.Windows.Forms;

namespace Galmeria
{
    public class CwAssert
    {
        public static void Assert(bool exprResult)
        {
            if(exprResult == false)
            {
                MessageBox.Show("Баг", "Ошибка(Galmeria.Assert)", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Thrown after the box is closed, so execution never continues past a false
                // assertion.
                throw new Exception("Ошибка(Galmeria.Assert)");                
            }
        }

        public static void ErrorReport(string reportInfo)
        {
            MessageBox.Show(reportInfo, "Информация об ошибке", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }


        public static void ErrorReport(string format, params Object[] args)
        {
            string info = string.Format(format, args);

            ErrorReport(info);
        }
    }
}

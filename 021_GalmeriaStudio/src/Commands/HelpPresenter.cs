namespace Galmeria.Studio.Commands
{
    using System.Diagnostics;

    /// <summary>
    /// Отображает справку
    /// </summary>
   public static class HelpPresenter
    {
        /// <summary>
        /// Отображает файл справки в стандартной программе для его запуска
        /// </summary>
        public static void ShowHelp(string fileName)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo
            {
                UseShellExecute = true,
                Verb = "open",
                FileName = fileName
            };

            // Only Win32Exception is caught; other exceptions, such as for a null file name, reach
            // the caller.
            try
            {
                Process.Start(startInfo);
            }
            catch (System.ComponentModel.Win32Exception ex)
            {
                Studio.Utils.ExceptionLogger.Log(ex);
            }
        }
    }
}

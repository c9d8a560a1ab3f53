/*
 * Holds the registry key path under which the database editor reads its installation values.
 */
using Microsoft.Win32;

namespace DataBaseEditorInfo
{
    public class RunnerInfo
    {
        public static string PsScsInstallRegPath
        {
            get { return @"SOFTWARE\Prisarix\nanoCAD ОПС. Редактор БД\4.3"; }
        }

    }
}

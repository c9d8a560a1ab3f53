/*
 * One row of the auto-test settings table, plus an unsaved slot for the previous test box path.
 */
using Galmeria.Studio.Settings;
using Galmeria.Reflection;

namespace Galmeria.Acad
{
    public class AutoRunTestSettings
    {
        [ColumnInfo(ColumnNumber=1, Width=100)]
        public string UnitTestBoxPath { get; set; }

        [ColumnInfo(ColumnNumber=2, Width=100)]
        public string ReportPath { get; set; }

        public string OldTestBoxPath { get; set; }
    }
}

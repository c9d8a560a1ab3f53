/*
 * Runs the unit-test suite automatically, but only when an AutoTestRun.xml file exists in the user
 * data folder; it then saves a report and closes the host application. activate only hooks the
 * startup-ended event when that file is present. The handler queues the CW_AUTO_TEST command, and
 * StartUpTests does the actual run. StartUpTests swaps in the test box path from the settings,
 * runs the tests, puts the previous path back, and passes the results to EndAutoTest. EndAutoTest
 * saves them and queues the exit commands.
 */
using System;
using System.Collections.Generic;
using Galmeria.ModuleBase;
using Galmeria.Studio.UnitTest;
using Galmeria.Studio.Core;

namespace Galmeria.Acad
{
    public class AutoRunTestService : CwComponent
    {
        public override int activate()
        {
            string url = ToolwareModule.AcadServices.GlobVars.UserDataPath;
            string settingsFile = System.IO.Path.Combine(url, "AutoTestRun.xml");
            if (System.IO.File.Exists(settingsFile))
            {
                // The test run waits until startup has finished; without the settings file no
                // handler is attached and startup runs as usual.
                Startup.StartUpEnded += OnFistDocOpened;
            }
            return base.activate();
        }

        protected void OnFistDocOpened(object sender, EventArgs e)
        {
            // The trailing newline submits the command as if it had been typed at the command
            // line.
            ToolwareModule.AcadServices.Commands.sendStringToExecute("CW_AUTO_TEST\n");
        }

        public void StartUpTests()
        {
            AutoRunTestSettings settings = LoadSettings();
            string reportFile = null;
            if (settings != null)
            {
                // The current path is kept on the settings object so the same object can restore
                // it after the run.
                settings.OldTestBoxPath = GalvaRio.Utils.UnitTest.TestBoxPath;
                GalvaRio.Utils.UnitTest.TestBoxPath = settings.UnitTestBoxPath;
                reportFile = settings.ReportPath;
            }


            // This also runs when no settings row exists, using the current test box path and,
            // later, the default report file.
            List<UnitTestResultRecord> report = GalvaRio.Utils.UnitTest.Run(true);

            if (settings != null)
            {
                GalvaRio.Utils.UnitTest.TestBoxPath = settings.OldTestBoxPath;
            }
            EndAutoTest(report, reportFile);
        }

        private void EndAutoTest(IEnumerable<UnitTestResultRecord> report, string reportFile)
        {
            // A null path means no settings row was read, so the report is written next to the
            // settings file in the user data folder.
            if (reportFile == null)
            {
                string url = ToolwareModule.AcadServices.GlobVars.UserDataPath;
                reportFile = System.IO.Path.Combine(url, "AutoTestReport.xml");
            }

            Galmeria.Studio.Utils.TableFile.Save(typeof(UnitTestResultRecord), new System.Collections.Generic.List<UnitTestResultRecord>(report), reportFile);

            ToolwareModule.AcadServices.LinkService.checkEvents();
            ToolwareModule.AcadServices.LinkService.commandEnded();
            // The exit commands are queued only after the link service has been notified that the
            // command ended.
            ToolwareModule.AcadServices.Commands.sendStringToExecute("EXIT\n");
            ToolwareModule.AcadServices.Commands.sendStringToExecute("_QUIT\n");
        }

        private AutoRunTestSettings LoadSettings()
        {
            string url = ToolwareModule.AcadServices.GlobVars.UserDataPath;
            string settingsFile = System.IO.Path.Combine(url, "AutoTestRun.xml");
            AutoRunTestSettings stg = null;
            // Only the first row of the table is used; an empty table gives null, so StartUpTests
            // falls back to defaults.
            System.Collections.ArrayList stgList = Studio.Utils.TableFile.Open(typeof(AutoRunTestSettings), settingsFile) as System.Collections.ArrayList;
            if (stgList.Count > 0)
            {
                stg = stgList[0] as AutoRunTestSettings;
            }
            return stg;
        }
    }
}

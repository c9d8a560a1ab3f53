using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Galmeria.ModuleBase;
using System.Windows.Forms;
using static Galmeria.Acad.ToolwareModule;

namespace Galmeria.CAE
{
    public class
        CaeReportInitializer : CwComponent
    {
        public void InitWorkingDrawingList()
        {
            // The schema has to be created from this assembly's types before the config path is
            // used.
            WorkingDrawingsList.CreateSchema(
                new List<Assembly>(){ typeof (WorkingDrawingsList).Assembly });
            // Both config files sit under the per-user data folder, in a fixed relative subfolder.
            WorkingDrawingsList.ConfigPath = Path.Combine(AcadServices.GlobVars.UserDataPath, @"Report\Register\Register.config");
        }

        public void InitAppliedDocsList()
        {
            AppliedDocsList.CreateSchema(
                new List<Assembly>(){ typeof(AppliedDocsList).Assembly });
            AppliedDocsList.ConfigPath = Path.Combine(AcadServices.GlobVars.UserDataPath, @"Report\DocRegister\DocRegister.config");   
        }
    }
}

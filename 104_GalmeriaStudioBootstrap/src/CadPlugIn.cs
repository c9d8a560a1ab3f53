using System;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.ComplexElemLib;
using Galmeria.Data;
using Galmeria.ModuleBase;
using Galmeria.OPS;
using Galmeria.SCS;
using Galmeria.Studio.Core;
using Galmeria.Utils;

namespace Galmeria.Studio.Bootstrap
{
    /// <summary>
    /// The CAD plug-in's start, called by the CAD core once it has loaded the plug-in: registers
    /// the Studio's singletons, creates the module platform with the modules in their order
    /// (create, initialize, activate), then starts the Studio.
    /// </summary>
    public static class CadPlugIn
    {
        public static CwModulePlatform Platform { get; private set; }

        public static IStudio Start()
        {
            return Start(null);
        }

        /// <summary>
        /// registerHostServices runs right after the singletons are registered, so a host can put
        /// its own services (those the Studio shows its windows and messages through) in their place.
        /// </summary>
        public static IStudio Start(Action registerHostServices)
        {
            CwPlatformRegistrator.RegisterSingletons();
            if (registerHostServices != null)
                registerHostServices();

            Platform = new CwModulePlatform();
            Platform.attachModule(new ToolwareModule());
            Platform.attachModule(new DbModule());
            Platform.attachModule(new CaeModule());
            Platform.attachModule(new ElemLibModule());
            Platform.attachModule(new ScsWireCommonModule());
            Platform.attachModule(new OpsModule());
            if (Platform.runSystem() != 1)
                throw new InvalidOperationException("The CAD plug-in's modules did not start.");

            return Startup.Studio;
        }
    }
}

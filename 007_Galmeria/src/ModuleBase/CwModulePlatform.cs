/*
 * Drives every attached module and its components through a fixed lifecycle. runSystem calls
 * create on each module and collects its components, then runs initialize and activate on all
 * components; endSystem runs deactivate, deinitialize and destroy. The shared componentList is
 * filled only during creation, so attachModule must come before runSystem. Each stage stops at the
 * first step that does not return 1, and a named mutex is held between the two calls.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;

using System.Diagnostics;
using System.Threading;

using Galmeria.Studio.Utils;

namespace Galmeria.ModuleBase
{
    public class CwModulePlatform : ICwModuleStorage
    {
        /// <summary>
        /// Modules in attachment order; their components are gathered in the same order.
        /// </summary>
        private ArrayList moduleList = new ArrayList();
        private ArrayList componentList = new ArrayList();

        private Mutex Mutex { get; set; }

        public int attachModule(ICwModule module)
        {
            moduleList.Add(module);

            return 1;
        }

        /// <summary>
        /// Returns 1 only when all three stages succeed. If a stage returns something else, a
        /// message box is shown; if it throws, the exception is logged. Either way 0 comes back and
        /// the later stages do not run.
        /// </summary>
        public int runSystem()
        {
            try
            {
                if(ctreateSystem() != 1)
                {
                    MessageBox.Show("Create System: failed");
                    return 0;
                }
            }
            catch(Exception exception)
            {
                ExceptionLogger.Log(exception);
                return 0;
            }

            // Taken only after creation has succeeded, so a failed create leaves Mutex null and
            // DestroyMutex does nothing.
            CreateMutex();
            
            try
            {
                if(initalizeSystem() != 1)
                {
                    MessageBox.Show("Initialize System: failed");
                    return 0;
                }
            }
            catch(Exception exception)
            {
                ExceptionLogger.Log(exception);
                return 0;
            }

            try
            {
                if(activateSystem() != 1)
                {
                    MessageBox.Show("Activate System: failed");
                    return 0;
                }
            }
            catch(Exception exception)
            {
                ExceptionLogger.Log(exception);
                return 0;
            }

            return 1;
        }

        private void CreateMutex()
        {
            // The mutex name reads as the process id, an underscore, then the name and version.
            // The id makes the name distinct for each process.
            var appName = String.Format("{0} {1}", ApplicationInformation.ApplicationName, ApplicationInformation.ShortVersion);
            using (var process = Process.GetCurrentProcess())
                Mutex = new Mutex(true, String.Format(@"{0}_{1}", process.Id, appName));
        }

        /// <summary>
        /// Each stage runs inside its own try, so an exception in one is logged and the next stage
        /// still runs. The stages' return values are not checked, and the result is always 1.
        /// </summary>
        public int endSystem()
        {
            try
            {
                deactivateSystem();
            }
            catch(Exception exception)
            {
                ExceptionLogger.Log(exception);
            }

            try
            {
                deinitializeSystem();
            }
            catch(Exception exception)
            {
                ExceptionLogger.Log(exception);
            }

            try
            {
                destroySystem();
            }
            catch(Exception exception)
            {
                ExceptionLogger.Log(exception);
            }

            DestroyMutex();

            return 1;
        }

        private void DestroyMutex()
        {
            if (Mutex != null)
                Mutex.ReleaseMutex();
        }

        public int ctreateSystem()
        {
            foreach(ICwModule module in moduleList)
            {
                // A module whose create fails stops the loop, so later modules are not created and
                // their components are never collected.
                int ctretateResult = module.create();
                if(ctretateResult != 1)
                    return 0;

                ArrayList newComponentList = module.getModuleComponentList();
                if(newComponentList != null)
                {
                    // Appends rather than replaces, so a second call would add the same components
                    // again.
                    componentList.AddRange(newComponentList);
                }
            }
            return 1;
        }

        public int destroySystem()
        {
            foreach(ICwModule module in moduleList)
            {
                int destroyResult = module.destroy();
                if(destroyResult != 1)
                    return 0;
            }

            return 1;
        }

        public int initalizeSystem()
        {
            foreach(ICwComponent component in componentList)
            {
                int initializeResult = component.initialize();
                if(initializeResult != 1)
                    return 0;
            }
            return 1;
        }

        public int deinitializeSystem()
        {
            // Components are deinitialized in the same order they were initialized.
            foreach(ICwComponent component in componentList)
            {
                int initializeResult = component.deinitialize();
                if(initializeResult != 1)
                    return 0;
            }
            return 1;
        }

        public int activateSystem()
        {
            foreach(ICwComponent component in componentList)
            {
                int activateResult = component.activate();
                if(activateResult != 1)
                    return 0;
            }
            return 1;
        }

        public int deactivateSystem()
        {
            foreach(ICwComponent component in componentList)
            {
                int activateResult = component.deactivate();
                if(activateResult != 1)
                    return 0;
            }
            return 1;
        }
    }
}

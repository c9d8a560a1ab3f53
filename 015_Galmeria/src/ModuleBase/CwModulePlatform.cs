/*
 * Drives a fixed application lifecycle over registered modules and the components they expose.
 * Modules are attached first. runSystem then creates every module in attach order and gathers
 * their component lists into one flat list. It takes a named mutex, then initializes and activates
 * each component. endSystem runs the opposite phases (deactivate, deinitialize, destroy) and
 * releases the mutex. Only one instance may exist, published through the static
 * ApplicationPlatform property. Each phase method returns 1 for success and 0 as soon as one
 * module or component reports anything else.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Threading;
using Galmeria.Studio.Utils;
using static GalvaRio.Utils;

namespace Galmeria.ModuleBase
{
    public class CwModulePlatform : ICwModuleStorage
    {
        public static ICwModuleStorage ApplicationPlatform { get; private set; }
        private Mutex Mutex { get; set; }

        /// <summary>
        /// Throws on a second construction, so ApplicationPlatform refers to the first instance
        /// built.
        /// </summary>
        public CwModulePlatform()
        {
            if (ApplicationPlatform != null)
            {
                throw new Exception("More then one platform instance");
            }
            ApplicationPlatform = this;
        }

        /// <summary>
        /// Holds modules in attach order. componentList is filled only by ctreateSystem, so the
        /// component phases see nothing until creation has run.
        /// </summary>
        ArrayList moduleList = new ArrayList();
        ArrayList componentList = new ArrayList();

        public int attachModule(ICwModule module)
        {
            moduleList.Add(module);
            return 1;
        }

        /// <summary>
        /// Phases stop at the first failure: a non-1 result shows a message box, an exception is
        /// logged, and either way 0 is returned without running later phases or undoing earlier
        /// ones.
        /// </summary>
        public int runSystem()
        {
            try
            {
                if (ctreateSystem() != 1)
                {
                    MessageBox.Show("Create System: failed");
                    return 0;
                }
            }
            catch (Exception e)
            {
                ExceptionLogger.Log(e);
                return 0;
            }

            // The mutex is taken only after creation succeeds, so a failed create leaves Mutex
            // null and DestroyMutex skips it.
            CreateMutex();

            try
            {
                if (initalizeSystem() != 1)
                {
                    MessageBox.Show("Initialize System: failed");
                    return 0;
                }
            }
            catch (Exception e)
            {
                ExceptionLogger.Log(e);
                return 0;
            }

            try
            {
                if (activateSystem() != 1)
                {
                    MessageBox.Show("Activate System: failed");
                    return 0;
                }
            }
            catch (Exception e)
            {
                ExceptionLogger.Log(e);
                return 0;
            }
            return 1;
        }

        private void CreateMutex()
        {
            string name = string.Format("{0} {1}",
                ApplicationInformation.ApplicationName, ApplicationInformation.ShortVersion);

            Process process = Process.GetCurrentProcess();
            // The mutex is owned by the calling thread from the start. Its name joins process id,
            // application name and short version: process 4120 running App at version 3.1 gives
            // "4120_App 3.1".
            this.Mutex = new Mutex(true, string.Format("{0}_{1}", process.Id, name));
        }

        /// <summary>
        /// Each teardown phase has its own try, so an exception in one is logged and the next still
        /// runs. Phase results are ignored and the method returns 1 regardless.
        /// </summary>
        public int endSystem()
        {
            try
            {
                deactivateSystem();
            }
            catch (Exception e)
            {
                ExceptionLogger.Log(e);
            }
            try
            {
                deinitializeSystem();
            }
            catch (Exception e)
            {
                ExceptionLogger.Log(e);
            }
            try
            {
                destroySystem();
            }
            catch (Exception e)
            {
                ExceptionLogger.Log(e);
            }

            DestroyMutex();
            return 1;
        }

        private void DestroyMutex()
        {
            if (this.Mutex != null)
            {
                this.Mutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// Stops at the first module whose create returns anything but 1, leaving later modules
        /// uncreated; components of modules created so far stay in componentList. A null component
        /// list is skipped.
        /// </summary>
        public int ctreateSystem()
        {
            foreach (ICwModule module in moduleList)
            {
                if (module.create() != 1)
                    return 0;

                ArrayList list = module.getModuleComponentList();

                if (list != null)
                    componentList.AddRange(list);
            }

            return 1;
        }

        public int destroySystem()
        {
            foreach (ICwModule module in moduleList)
            {
                if (module.destroy() != 1)
                    return 0;
            }

            return 1;
        }

        public int initalizeSystem()
        {
            foreach (ICwComponent component in componentList)
            {
                if (component.initialize() != 1)
                    return 0;
            }
            return 1;
        }

        public int deinitializeSystem()
        {
            foreach (ICwComponent component in componentList)
            {
                if (component.deinitialize() != 1)
                    return 0;
            }
            return 1;
        }

        public int activateSystem()
        {
            foreach (ICwComponent component in componentList)
            {
                if (component.activate() != 1)
                    return 0;
            }
            return 1;
        }

        /// <summary>
        /// Components are visited in the same order as initialization and activation, not reversed.
        /// </summary>
        public int deactivateSystem()
        {
            foreach (ICwComponent component in componentList)
            {
                if (component.deactivate() != 1)
                    return 0;
            }
            return 1;
        }

        #region CwModule
        /// <summary>
        /// Builds a new list on each read, keeping only entries that are ICwModule, so callers
        /// cannot change moduleList through it.
        /// </summary>
        public List<ICwModule> Modules
        {
            get
            {
                return moduleList.OfType<ICwModule>().Select(cwModule => cwModule).ToList();
            }
        }
        #endregion CwModule

        #region CwComponent
        public List<ICwComponent> Components
        {
            get
            {
                return componentList.OfType<ICwComponent>().Select(cwComponent => cwComponent).ToList();
            }
        }
        #endregion CwComponent
    }
}

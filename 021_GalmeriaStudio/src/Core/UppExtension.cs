/*
 * Reacts to studio lifecycle calls by installing plug-ins. OnConnect walks every plug-in listed in
 * studio.PlugIns and installs each one. OnAddInsUpdate installs only the plug-in it is given. Both
 * routes go through InstallAddIn, which hands the plug-in's Assembly on to InstallAssembly.
 */
using Galmeria.Studio;

namespace Galmeria.Studio.Core
{
    public class UppExtension : IExtension
    {

        public void OnAddInsUpdate(IStudio studio, IPlugIn addin)
        {
            InstallAddIn(addin);
        }

        public void OnConnect(IStudio studio)
        {                 
            // Connecting installs all plug-ins already known, while later arrivals come through
            // OnAddInsUpdate.
            foreach (IPlugIn p in studio.PlugIns.PlugIns)
            {
                InstallAddIn(p);
            }
        }

        public void OnDisconnect(IStudio studio)
        {

        }

        public void OnStartUp(IStudio studio)
        {

        }

        public void OnShutDown(IStudio studio)
        {

        }

        private void InstallAddIn(IPlugIn addin)
        {
            InstallAssembly(addin.Assembly);
        }

        private void InstallAssembly(System.Reflection.Assembly assembly)
        {

        }
    }
}

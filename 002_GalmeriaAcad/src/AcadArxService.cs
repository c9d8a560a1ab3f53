/*
 * Forwards console output, numeric prompts, command strings, zoom calls and id/handle conversion
 * to the shared ToolwareModule.AcadServices, and tracks whether the CAD host is loaded. initialize
 * registers this instance as DataGridObjects.Lcm. Only activate sets the loaded flag, so
 * IsCadLoaded reads false until the component has been activated.
 */
using Galmeria.ModuleBase;
using Galmeria.Platform;
using Galmeria.Platform.ModuleBase;
using Galmeria.Studio.Forms;
using Galmeria.Studio.Utils;

namespace Galmeria.Acad
{
    public class AcadArxService : CwComponent, ILcm
    {
        [NotCheckedFieldOrPropCwComponent]
        private bool _isCadLoaded;

        public override int initialize()
        {
            DataGridObjects.Lcm = this;
            return 1;
        }

        public override int activate()
        {
            _isCadLoaded = true;
            return base.activate();
        }

        public bool IsCadLoaded
        {
            get { return _isCadLoaded; }
        }

        public ObjectId getObjectIdByGlobalId(GlobalId id)
        {
            // Only the handle part of the GlobalId takes part in the lookup.
            return ToolwareModule.AcadServices.WoFactory.GetIdByHandle(id.handle);
        }

        public HandleId getGlobalIdByObjectId(ObjectId id)
        {
            return ToolwareModule.AcadServices.WoFactory.GetHandleById(id);
        }

        public void acadConsoleWrite(string message)
        {
            ToolwareModule.AcadServices.HighlightService.acadConsolePrint(message);
        }

        public double acadGetDouble(string message)
        {
            return ToolwareModule.AcadServices.HighlightService.acadGetReal(message);
        }

        public void sendStringToExecute(string message)
        {
            ToolwareModule.AcadServices.Commands.sendStringToExecute(message);
        }

        public void zoomAll()
        {
            ToolwareModule.AcadServices.Commands.zoomAll();
        }

        public bool isModalSpaceOfCurrentDoc()
        {
            return ToolwareModule.AcadServices.Commands.isModalSpace();
        }

        /// <summary>
        /// Explicit ILcm member, so it is reachable only through the interface; each read asks the
        /// highlight service's isLcm afresh.
        /// </summary>
        bool ILcm.IsComplete
        {
            get { return ToolwareModule.AcadServices.HighlightService.isLcm(); }
        }
    }
}

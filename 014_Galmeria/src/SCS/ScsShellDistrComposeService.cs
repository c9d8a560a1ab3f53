/*
 * Adds a default panel to a distribution shell, and removes one from its shell, in answer to the
 * structure-compose control's add and delete events. It subscribes to both events when it is
 * initialized. On add, a panel is created from its database type, made a child of the shell, given
 * the shell's last free cell index as its slot, marked when markable, loaded and reported to the
 * object factory. On delete, a panel subtype is detached from its parent and the event is marked
 * handled.
 */
using System;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.ModuleBase;
using Galmeria.Platform;
using Galmeria.SCS.DbObjects;
using Galmeria.Utils.NetLib;

namespace Galmeria.SCS
{
    public class ScsShellDistrComposeService: CwComponent
    {
        #region CwComponent members

        public override int initialize()
        {
            // The handlers attach before the base initialization runs; nothing is called if the
            // control never raises the events.
            StructureComposeControl.AddItem += AddDevice;
            StructureComposeControl.DeleteItem += RemoveDevice;
            return base.initialize();
        }
        #endregion

        #region кн.Добавить устройство в слот, устройство по умолчанию
        private void AddDevice(object sender, EventArgs args)
        {
            ObjectArg argument = args as ObjectArg;
            if (argument == null)
            {
                return;
            }
            AcadObject parent = argument.ArgObject as AcadObject;
            if (parent == null)
            {
                return;
            }
            // Accepts ScsShellDistr itself and any derived type; any other argument object is
            // ignored.
            if (parent.GetType() == typeof(ScsShellDistr) ||
                parent.GetType().IsSubclassOf(typeof(ScsShellDistr)))
            {
                AddDeviceToShell(parent as ScsShellDistr);
            }
        }

        private void AddDeviceToShell(ScsShellDistr shell)
        {
            // If the factory result is not an ScsPanel, the method stops before touching the
            // shell.
            ScsPanel device =
                ToolwareModule.DoCreator.CreateFromDb(typeof(DbScsPanel)) as ScsPanel;
            if (device == null)
            {
                return;
            }
            device.DescriptionName = device.Name;
            shell.AddChild(device);
            // Read after AddChild, so the index is taken from the shell with the new panel already
            // among its children.
            int index = shell.LastFreeCellIndex;
            device.SlotNumber = index;

            if (device.IsMarkablePanel)
            {
                CaeModule.MarkableService.MarkObject(device);
            }
            // Marking comes before Load and the factory notice, so the panel is marked before it
            // is loaded.
            device.Load();
            ToolwareModule.ObjFactory.CreatedObject(device);
        }
        #endregion кн.Добавить устройство в слот, устройство по умолчанию

        #region кн.Удалить устройство из слота   
        private void RemoveDevice(object sender, ObjectArg objArg)
        {
            if (objArg == null)
            {
                return;
            }
            AcadObject device = objArg.ArgObject as AcadObject;
            if (device == null)
            {
                return;
            }
            // IsSubclassOf is false for ScsPanel itself, so only derived panel types are removed;
            // any other object leaves Handled unchanged.
            if (device.GetType().IsSubclassOf(typeof(ScsPanel)))
            {
                IAcadObject shell = device.ParentObject;
                if (shell != null)
                {
                    shell.RemoveChild(device);
                }
                // Set even when the panel had no parent, so the event counts as handled whenever
                // the type matches.
                objArg.Handled = true;
            }
        }
        #endregion кн.Удалить устройство из слота

    }
}

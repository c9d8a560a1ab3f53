/*
 * Relays structure composer events to the registered compose devices. SetupEvents, which a
 * subclass must call, subscribes the handlers. Add and delete go to every entry in
 * _composeDevices, while move up and down go to static ComposeBase methods.
 */
using System.Collections.Generic;
using Galmeria.Acad;
using Galmeria.ModuleBase;
using Galmeria.Platform.ModuleBase;
using Galmeria.Studio.Solution;
using Galmeria.Studio.UI;


namespace Galmeria.CAE.Composer
{
    /// <summary>
    /// Модель сборки для печи
    /// </summary>
    public class CaeComposeService : CwComponent
    {
        /// <summary>
        /// Each entry is used through IComposeDevice, so an entry not implementing that interface
        /// makes the add and delete loops throw an InvalidCastException.
        /// </summary>
        [NotCheckedFieldOrPropCwComponent]
        protected readonly List<ComposeBase> _composeDevices = new List<ComposeBase>();
        

        /// <summary>
        /// Обработка событий от компоновщика структуры
        /// </summary>
        protected void SetupEvents()
        {
            StructureComposeControl.AddItem += AddDevice;
            StructureComposeControl.DeleteItem += RemoveDevice;
            StructureComposeControl.UpItem += UpItem;
            StructureComposeControl.DownItem += DownItem;
            StructureComposeControl.DragAndDrop += DragAndDrop;
        }

        /// <summary>
        /// Добавить устройство 
        /// </summary>
        private void AddDevice(object sender, System.EventArgs args)
        {
            ObjectArg objArg = args as ObjectArg;
            if (objArg == null) return;

            // A non-AcadObject argument becomes null and is still passed to every device.
            var acadObject = objArg.ArgObject as AcadObject;
            foreach (IComposeDevice composeDevice in _composeDevices)
            {
                composeDevice.AddDevice(acadObject);
            }
        }

        /// <summary>
        /// Удалить устройство
        /// </summary>
        private void RemoveDevice(object sender, ObjectArg objArg)
        {
            var acadObject = objArg.ArgObject as AcadObject;

            foreach (IComposeDevice composeDevice in _composeDevices)
            {
                // Handled is overwritten on each pass, so it ends up as the last device's answer;
                // with an empty list it keeps its incoming value.
                objArg.Handled = composeDevice.DeleteDevice(acadObject);
            }
        }


        /// <summary>
        /// Поменять местами объекты, находящиеся рядом
        /// </summary>
        private void UpItem(object sender,System.EventArgs args)
        {
            ObjectArg objArg = args as ObjectArg;
            if (objArg == null) return;
            var acadObject = objArg.ArgObject as AcadObject;
            // Moves are skipped when the argument holds no AcadObject.
            if (acadObject != null)
                ComposeBase.UpItem(acadObject);
        }
        private void DownItem(object sender, System.EventArgs args)
        {
            ObjectArg objArg = args as ObjectArg;
            if (objArg == null) return;
            var acadObject = objArg.ArgObject as AcadObject;
            if (acadObject != null)
                ComposeBase.DownItem(acadObject);
        }
        private void DragAndDrop(object sender,System.EventArgs args)
        {            
        }
    }
}

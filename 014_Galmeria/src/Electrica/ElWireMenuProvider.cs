/*
 * Offers one context-menu entry for wire data objects that fills in wire parameters from reference
 * data by handing the selected objects to the SCS auto-value service.
 */
using System.Collections.Generic;
using Galmeria.Controls;
using Galmeria.Controls.UI;
using Galmeria.Data;
using Galmeria.Platform;

namespace Galmeria.Electrica
{
    public class ElWireMenuProvider : IDataTypeContextMenu
    {
       
        #region Implementation of IDataTypeContextMenu

        /// <summary>
        /// A new list and item are built on every call, so the menu keeps no state between calls.
        /// </summary>
        List<DataTypeContextMenuItem> IDataTypeContextMenu.GetItems()
        {
            List<DataTypeContextMenuItem> items = new List<DataTypeContextMenuItem>();

            DataTypeContextMenuItem item = new DataTypeContextMenuItem("Задать параметры из справочных данных");
            item.Image = Galmeria.Platform.Images.Settings;
            item.Click = AutoSetWireData;
            items.Add(item);

            return items;
        }

        /// <summary>
        /// Passes the objects the menu was invoked on, unchanged, to the shared service.
        /// </summary>
        private void AutoSetWireData(List<IDataObject> objects)
        {
            SCS.ScsWireCommonModule.AutoValueWireSetService.SetValuesToWire(objects);
        }

        #endregion
    }
}

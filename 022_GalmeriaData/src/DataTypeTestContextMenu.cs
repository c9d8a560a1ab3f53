/*
 * Data-type context menu that returns four fixed entries, test1 to test4. Each entry is bound to
 * its own private handler, which receives the list of data objects the menu acts on.
 */
using System.Collections.Generic;
using Galmeria.Studio;
using Galmeria.Studio.Forms;
using Galmeria.Platform;
using Galmeria.Studio.Tree;
using Galmeria.Data;
using Galmeria.Studio.Utils;
namespace Galmeria.Data
{
    public class DataTypeTestContextMenu : IDataTypeContextMenu
    {
        #region IDataTypeContextMenu Members

        /// <summary>
        /// A new list is built on each call, in the order test1 to test4, so callers can change it
        /// without affecting later calls.
        /// </summary>
        public List<DataTypeContextMenuItem> GetItems()
        {
            List<DataTypeContextMenuItem> items = new List<DataTypeContextMenuItem>();

            DataTypeContextMenuItem item1 = new DataTypeContextMenuItem("test1");
            item1.Click = i1OnClick;
            items.Add(item1);

            DataTypeContextMenuItem item2 = new DataTypeContextMenuItem("test2");
            item2.Click = i2OnClick;
            items.Add(item2);

            DataTypeContextMenuItem item3 = new DataTypeContextMenuItem("test3");
            item3.Click = i3OnClick;
            items.Add(item3);

            DataTypeContextMenuItem item4 = new DataTypeContextMenuItem("test4");
            item4.Click = i4OnClick;
            items.Add(item4);

            return items;
        }

        private void i1OnClick(List<IDataObject> objects)
        {

        }
        private void i2OnClick(List<IDataObject> objects)
        {

        }
        private void i3OnClick(List<IDataObject> objects)
        {

        }
        private void i4OnClick(List<IDataObject> objects)
        {

        }


        #endregion
    }
}

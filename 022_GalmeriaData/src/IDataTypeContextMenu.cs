using System.Collections.Generic;

namespace Galmeria.Data
{
    /// <summary>
    /// Runs a table's own context-menu command on the data objects it was chosen for.
    /// </summary>
    public delegate void DataTypeContextMenuItemDelegate(List<IDataObject> objects);

    /// <summary>
    /// The menu provider of a table ([DataType(MenuProvider = ...)]): the commands that its
    /// objects' context menu adds.
    /// </summary>
    public interface IDataTypeContextMenu
    {
        List<DataTypeContextMenuItem> GetItems();
    }
}

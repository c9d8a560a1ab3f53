/*
 * Contract for supplying context menu command items as a List.
 */
using System.Collections.Generic;
using Galmeria.Studio.Tree;

namespace Galmeria.CAE
{
    public interface IContextMenuItemsProvider
    {
        List<ContextMenuCommandItem> GetMenuItems();
    }
}

/*
 * Two interfaces let a list item refer to its owner and pass its changes to the owner's
 * ItemChanged.
 */
using System.Collections.Generic;

namespace Galmeria.ComplexElemLib
{
    public interface IListWithOwnerItem<TOwner>
    {
        TOwner ListOwner { get; set; }

        void InvokeChanged();
    }

    public interface IListWithOwnerOwner<TItem>
    {
        void ItemChanged(TItem item);

        IList<TItem> List { get; }
    }
}

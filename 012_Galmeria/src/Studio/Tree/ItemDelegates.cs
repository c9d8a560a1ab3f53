/*
 * Delegate shapes for handling collection changes, copying and creating items, and menu click
 * callbacks.
 */
namespace Galmeria.Studio.Tree {
    public delegate void ItemCollectionChangeHandler(object sender, ItemCollectionChangeEventArgs eventArgs);

    public delegate IItem ItemCopier(IItem item);

    public delegate IItem ItemCreator();

    public delegate void MenuItemClickDelegate(MenuItemClickEventArgs eventArgs);
}

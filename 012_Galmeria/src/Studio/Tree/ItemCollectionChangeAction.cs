namespace Galmeria.Studio.Tree {
    /// <summary>
    /// Перечисление для Action CollectionChanged
    /// </summary>
    public enum ItemCollectionChangeAction {
        None,
        Add,
        Insert, 
        Remove,
        Refresh,
        Clear,
        /// <summary>
        /// Raised before an item leaves the collection, while it is still present.
        /// </summary>
        BeforeRemove,
        CategoryChanged,
        /// <summary>The same moment as BeforeRemove.</summary>
        Removing = BeforeRemove,
        RemovingAndAdding,
        Moved,
        Move,
        Set,
    }
}

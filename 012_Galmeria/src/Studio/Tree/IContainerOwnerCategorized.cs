namespace Galmeria.Studio.Tree {
    /// <summary>
    ///  Interface, реализуемый объектом, являющийся котейнером для Item с категорией.
    /// </summary>
    public interface IContainerOwnerCategorized  {
        /// <summary>
        /// The category that child items are matched against.
        /// </summary>
        string Category { get; }

    }
}

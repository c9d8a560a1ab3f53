namespace Galmeria.Studio.Tree {
    /// <summary>
    /// Наличие Item свойств Visible.
    /// </summary>
    public interface IItemVisibility {
        /// <summary>
        /// using in TreeControl
        /// </summary>
        bool Visible { get; set; }
    }
}

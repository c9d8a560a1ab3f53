namespace Galmeria.Studio.Tree {
    /// <summary>
    /// Перечисление определяет как выводеть деревоElements в TreeControl
    /// </summary>
    public enum ItemDisplayStyle {
        
        /// <summary>
        /// Default
        /// </summary>
        None,
        
        /// <summary>
        /// text
        /// </summary>
        Text,
        
        /// <summary>
        /// image
        /// </summary>
        Image,
        
        /// <summary>
        /// image and text
        /// </summary>
        ImageAndText,
    }
}

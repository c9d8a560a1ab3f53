namespace Galmeria.RBim.ProjectSettings.ExtractModelSetting
{
    /// <summary>
    /// Тип пространственного элемента, который выгружается в модель.
    /// </summary>
    public enum SpatialElementType
    {
        /// <summary>
        /// Помещение.
        /// </summary>
        Room,

        /// <summary>
        /// Пространство.
        /// </summary>
        Space
    }
}

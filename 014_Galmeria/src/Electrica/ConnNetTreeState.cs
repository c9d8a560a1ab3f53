namespace Galmeria.Electrica
{
    /// <summary>
    /// Режим отображения дерева проекта
    /// </summary>
    public enum ConnNetTreeState
    {
        /// <summary>
        /// Как список
        /// </summary>
        List,
        /// <summary>
        /// Как дерево
        /// </summary>
        Tree
    }
}

namespace Galmeria.CAE
{
    #region Схемы соединений
    /// <summary>
    /// Описывает состояние фидера
    /// </summary>
    public enum FiderConnState
    {
        /// <summary>
        /// Выходной фидер не промонтирован
        /// </summary>
        NO,
        /// <summary>
        /// Выходной фидер промонтирован верно
        /// </summary>
        OK,
        /// <summary>
        /// Выходной фидер промонтирован неверно 
        /// (не через какую-либо ГЩ или сборку)
        /// </summary>
        FALSE_CONN,
        /// <summary>
        /// Фидер промонтирован дважды (или выше) неверно 
        /// (больше одного через какую-либо ГЩ или сборку)
        /// </summary>
        EXTRA_CONN, 
    }
    #endregion
}

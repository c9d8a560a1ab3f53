namespace Galmeria.OPS
{
    using System;
    using Galmeria.Reflection;

    /// <summary>
    /// Тип связи элементов электрической схемы
    /// </summary>
    [Galmeria.Reflection.Enum(
        ElLinkTypeEnum.INPUT, "[IN] Ввод питания",
        ElLinkTypeEnum.OUTPUT, "[OUT] Вывод питания",
        ElLinkTypeEnum.SWITCH, "Реле (Переключатель)")]
    public enum ElLinkTypeEnum
    {
        /// <summary>
        /// Ввод питания
        /// </summary>
        INPUT,
        /// <summary>
        /// Вывод питания
        /// </summary>
        OUTPUT,
        /// <summary>
        /// Реле (Переключатель)
        /// </summary>
        SWITCH,
    }
}

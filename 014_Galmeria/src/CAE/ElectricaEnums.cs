/*
 * Declares enumerations for the CAE and Electrica namespaces: view mode, dimension type, earthing
 * systems and protection degree. The earthing and protection enums carry an EnumAttribute that
 * pairs each member with its display label, given as alternating value and text entries.
 */
using Galmeria.Reflection;

namespace Galmeria.CAE
{
    /// <summary>
    /// Вид отображения
    /// </summary>
    public enum ViewsEnum
    {
        TwoD,
        ThreeD
    }
}

namespace Galmeria.Electrica
{
    /// <summary>
    /// Тип размера
    /// </summary>
    public enum DimensionType
    {
        STAND,
        PLAIN_BOTTOM,
        LEVEL,
        ELEVATION_DIMENSIONS,
        VERICAL_LEVELS,
        HORIZONTAL_DIMENSION
    }

    /// <summary>
    /// Система заземления
    /// </summary>
    [EnumAttribute(new object[] {
         EarthingModeEnum.TN_C,"TN-C ([L] + PEN)",
         EarthingModeEnum.TN_S,"TN-S ([L] + N + PE)",
         EarthingModeEnum.TN_CS,"TN-C-S (Комб.)",
         EarthingModeEnum.TT,"TT ([L] + N)"})]
    public enum EarthingModeEnum
    {
        TN_C,
        TN_S,
        TN_CS,
        TT
    }

    /// <summary>
    /// Система заземления объекта
    /// </summary>
    [EnumAttribute(new object[] {
         EarthingObjectMode.PROJECT_MODE,"По проекту",
         EarthingObjectMode.TN_C,"TN-C ([L] + PEN)",
         EarthingObjectMode.TN_S,"TN-S ([L] + N + PE)",
         EarthingObjectMode.TT,"TT ([L] + N)"})]
    public enum EarthingObjectMode
    {
        // PROJECT_MODE takes value 0, so TN_C is 1 here but 0 in EarthingModeEnum, and TN_CS has
        // no counterpart; converting between the two enums must go by name, not by number.
        PROJECT_MODE,
        TN_C,
        TN_S,
        TT
    }

    /// <summary>
    /// Степень защиты
    /// </summary>
    [EnumAttribute(new object[] {
         ElCoveredEnum.NOT_COVERED,"Не защищенный (IP20-23)",
         ElCoveredEnum.COVERED,"Защищенный (IP44-55)"})]
    public enum ElCoveredEnum
    {
        // NOT_COVERED is 0, so it is the default value.
        NOT_COVERED,
        COVERED
    }
}

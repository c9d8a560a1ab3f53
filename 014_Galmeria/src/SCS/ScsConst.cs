/*
 * Declares SCS enums for cable and canal measure units, wire and cable categories, control cord
 * type and pairing, control circuit voltage class, the explosion environment, luminaire
 * calculation mode, electrical phases, altitude marks, and the Gc knot, stand and level types.
 * Every enum except ElectricalPhaseEnum carries an Enum attribute or per-member EnumValue
 * attributes that give members display labels. Several enums have explicit or reordered values, so
 * the numeric value does not always follow the label.
 */
using Galmeria.Reflection;

namespace Galmeria.SCS
{
    #region Enums

    /// <summary>
    /// Единицы измерения кабеля
    /// </summary>
    [Enum(
        CableMeasureUnit.METRE, "В метрах",
        CableMeasureUnit.COIL, "В бухтах"
        )]
    public enum CableMeasureUnit
    {
        METRE,
        COIL
    }

    [Enum(
        DbWireCategory.POWER, "Силовой",
        DbWireCategory.CONTROL, "Контрольный",
        DbWireCategory.PAIR, "Пара/Витая пара",
        DbWireCategory.OPTIC, "Оптический"
        )]
    public enum DbWireCategory
    {
        /// <summary>
        /// POWER and CONTROL hold 0 and 1 both here and in CableTypeEnum, but the two enums part
        /// from value 2 on, where PAIR here stands against INFO there.
        /// </summary>
        POWER,
        CONTROL,
        PAIR,
        OPTIC
    }

    /// <summary>
    /// Единицы измерения канала
    /// </summary>
    [Enum(
        CanalMeasureUnit.METRE, "В метрах",
        CanalMeasureUnit.PIECE, "В штуках (сегментах)",
        CanalMeasureUnit.BOX, "В упаковках"
        )]
    public enum CanalMeasureUnit
    {
        METRE,
        PIECE,
        BOX
    }

    #region Электрика контрольная

    [Reflection.Enum(
        CordTypeEnum.CUPRUM, "Медный",
        CordTypeEnum.OPTIC, "Оптический"
        )]
    public enum CordTypeEnum
    {
        /// <summary>
        /// Numbering starts at 1, so 0, the value of an unset field, matches no member; CUPRUM is 1
        /// and OPTIC is 2.
        /// </summary>
        CUPRUM = 1,
        OPTIC
    }

    [Reflection.Enum(
        CordPairEnum.SINGLE_CORD, "Жилы",
        CordPairEnum.PAIR_CORD, "Пары"
        )]
    public enum CordPairEnum
    {
        /// <summary>
        /// This enum also starts at 1: SINGLE_CORD is 1, PAIR_CORD is 2, and 0 has no name.
        /// </summary>
        SINGLE_CORD = 1,
        PAIR_CORD
    }

    #endregion

    #region ELECTRICA

    [Reflection.Enum(
        ElControlPortTypeEnum.MORE_42, "Цепь выше 42В (>42В)",
        ElControlPortTypeEnum.LOW, "Цепь ниже 42В (<=42В)",
        ElControlPortTypeEnum.SPARKLE_SAFE, "Искробезопасная цепь"
        )]
    public enum ElControlPortTypeEnum
    {
        /// <summary>
        /// Values are explicit: LOW is 1 and SPARKLE_SAFE jumps to 3, so 2 has no member.
        /// </summary>
        MORE_42 = 0,
        LOW = 1,
        SPARKLE_SAFE = 3
    }

    #endregion

    #region ENV_ENVIRONMENT

    [Reflection.Enum(
        EnvExplSafeBoolEnum.EXPL_SAFE_YES, "Со взрывозащитой",
        EnvExplSafeBoolEnum.EXPL_SAFE_NO, "Без взрывозащиты"
        )]
    public enum EnvExplSafeBoolEnum
    {
        /// <summary>
        /// EXPL_SAFE_NO is 0 and so is the default, even though the attribute lists EXPL_SAFE_YES
        /// first; labels are paired with members, not with positions.
        /// </summary>
        EXPL_SAFE_NO = 0,
        EXPL_SAFE_YES = 1
    }

    [Enum(
        EnvExplosionLevelEnum.L2, "2",
        EnvExplosionLevelEnum.L1, "1",
        EnvExplosionLevelEnum.L0, "0"
        )]
    public enum EnvExplosionLevelEnum
    {
        /// <summary>
        /// Values run opposite to the names: L2 is 0, L1 is 1 and L0 is 2, so a larger value means
        /// a smaller level digit.
        /// </summary>
        L2,
        L1,
        L0
    }

    [Enum(
        EnvExplosionMixtureGroupEnum.T1, "T1",
        EnvExplosionMixtureGroupEnum.T2, "T2",
        EnvExplosionMixtureGroupEnum.T3, "T3",
        EnvExplosionMixtureGroupEnum.T4, "T4",
        EnvExplosionMixtureGroupEnum.T5, "T5",
        EnvExplosionMixtureGroupEnum.T6, "T6"
        )]
    public enum EnvExplosionMixtureGroupEnum
    {
        /// <summary>
        /// Each value is one below its digit: T1 is 0 and T6 is 5.
        /// </summary>
        T1,
        T2,
        T3,
        T4,
        T5,
        T6
    }

    [Enum(
        EnvExplosionMixtureCategoryEnum.I, "I",
        EnvExplosionMixtureCategoryEnum.II, "II",
        EnvExplosionMixtureCategoryEnum.IIA, "IIA",
        EnvExplosionMixtureCategoryEnum.IIB, "IIB",
        EnvExplosionMixtureCategoryEnum.IIC, "IIC"
        )]
    public enum EnvExplosionMixtureCategoryEnum
    {
        I,
        II,
        IIA,
        IIB,
        IIC
    }
    
    [Enum(
        EnvExplCategoryEnum.Not_explosion, "Невзрывоопасная",
        EnvExplCategoryEnum.Expl_B1, "В-I",
        EnvExplCategoryEnum.Expl_B1a, "В-Iа",
        EnvExplCategoryEnum.Expl_B1b, "В-Iб",
        EnvExplCategoryEnum.Expl_B1g, "В-Iг",
        EnvExplCategoryEnum.Expl_B2, "В-II",
        EnvExplCategoryEnum.Expl_B2a, "В-IIа"
        )]
    public enum EnvExplCategoryEnum
    {
        /// <summary>
        /// Not_explosion is the last member, with value 6, so a zero-initialized value is Expl_B1,
        /// even though the attribute lists Not_explosion first.
        /// </summary>
        Expl_B1,
        Expl_B1a,
        Expl_B1b,
        Expl_B1g,
        Expl_B2,
        Expl_B2a,
        Not_explosion
    }

    #endregion

    #region LUMLIB

    [Reflection.Enum(
        ElLumLtCalcMode.BY_TYPE, "по типу источника",
        ElLumLtCalcMode.BY_LIGHTING, "по светильнику"
    )]
    public enum ElLumLtCalcMode
    {
        BY_TYPE,
        BY_LIGHTING
    }

    #endregion

    #region Обвязка

    /// <summary>
    /// Тип кабеля
    /// </summary>
    [Enum(
        CableTypeEnum.POWER, "Силовой",
        CableTypeEnum.CONTROL, "Контрольный",
        CableTypeEnum.INFO, "Информационный"
        )]
    public enum CableTypeEnum
    {
        POWER,
        CONTROL,
        INFO
    }

    #endregion
    #region SCS Libs

    public enum ElectricalPhaseEnum
    {
        /// <summary>
        /// This enum has no label attribute; A is 0 and P is 6, unlike ElPhaseEnum, where A is 1.
        /// </summary>
        A,
        B,
        C,
        N,
        PE,
        PEN,
        P
    }

    /// <summary>
    /// Способ комплектации прямых сегментов - на метр или на сегмент
    /// </summary>
    [Enum(
        DbGcStrightSegmentComplectType.METER, "На метр",
        DbGcStrightSegmentComplectType.SEGMENT, "На сегмент"
        )]
    public enum DbGcStrightSegmentComplectType
    {
        METER,
        SEGMENT
    }

    /// <summary>
    /// Положение высотной отметки
    /// </summary>
    public enum AltitudePositionType
    {
        /// <summary>
        /// Labels are placed on each member through EnumValue rather than through a type-level
        /// attribute; NONE is 0 and therefore the default.
        /// </summary>
        [EnumValue("Нет")]
        NONE,
        [EnumValue("Справа")]
        RIGHT,
        [EnumValue("Слева")]
        LEFT,
        [EnumValue("Со стороны полок")]
        PLAIN,
        [EnumValue("С обратной стороны")]
        PLAIN_BACK
    }

    /// <summary>
    /// Тип высотной отметки
    /// </summary>
    public enum AltitudeType
    {
        /// <summary>
        /// LEVELS is 0, CLEARANCE is 1 and LEVELS_CLEARANCE is 2.
        /// </summary>
        [EnumValue("Ярусы")]
        LEVELS,
        [EnumValue("Габарит")]
        CLEARANCE,
        [EnumValue("Ярусы+Габарит")]
        LEVELS_CLEARANCE
    }

    /// <summary>
    /// Тип кронштейна - стойка, шпилька, профиль
    /// </summary>
    [Enum(
        DbGcKnotStandType.POST, "Стойка",
        DbGcKnotStandType.STUD, "Шпилька",
        DbGcKnotStandType.PROFILE, "Профиль",
        DbGcKnotStandType.PERFOTAPE, "Перфолента",
        DbGcKnotStandType.NO, "Отсутствует"
        )]
    public enum DbGcKnotStandType
    {
        /// <summary>
        /// SUPPORT takes 2, so PROFILE is 3, NO is 4 and PERFOTAPE is 5, although the attribute
        /// lists PERFOTAPE before NO.
        /// </summary>
        POST,
        STUD,
        SUPPORT,
        PROFILE,
        NO,
        PERFOTAPE
    }

    /// <summary>
    /// Тип структуры стойки - одна, две по краям и 2 спина к спине
    /// </summary>
    [Enum(
        DbGcKnotStandStructureType.ONE, "1 несущее",
        DbGcKnotStandStructureType.TWO, "2 несущих «по краям»",
        DbGcKnotStandStructureType.BACK_TO_BACK, "2 несущих «спина к спине»"
        )]
    public enum DbGcKnotStandStructureType
    {
        /// <summary>
        /// Values are 0 to 2 and not the number of load-bearing members named in the labels: TWO is
        /// 1 and BACK_TO_BACK is 2.
        /// </summary>
        ONE,
        TWO,
        BACK_TO_BACK
    }

    /// <summary>
    /// Тип установки узла – потолок, стена, пол
    /// </summary>
    [Enum(
        DbGcKnotInstallType.CEIL, "Потолок",
        DbGcKnotInstallType.WALL, "Стена",
        DbGcKnotInstallType.GROUND, "Пол"
        )]
    public enum DbGcKnotInstallType
    {
        /// <summary>
        /// CEIL is 0, so an unset value reads as ceiling installation.
        /// </summary>
        CEIL,
        WALL,
        GROUND
    }

    /// <summary>
    /// Тип ярусности НЛ
    /// </summary>
    [Enum(
        DbGcMsLevelType.ONE_LEVEL, "Одноярусная",
        DbGcMsLevelType.MULTY_LEVEL, "Многоярусная"
        )]
    public enum DbGcMsLevelType
    {
        ONE_LEVEL,
        MULTY_LEVEL
    }

    #endregion
    #endregion

}

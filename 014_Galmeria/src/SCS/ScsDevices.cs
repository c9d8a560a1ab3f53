/*
 * Defines the numeric type codes of SCS objects, plus enumerations for cable groups, marking
 * layout, canal and fitting types, mounting variants, grooming, panel sizes, and room environment
 * and lighting categories. Most enums carry either an EnumAttribute table or per-member EnumValue
 * attributes that pair each value with a Russian display label. The numeric values come only from
 * the declarations, so the order of a label table can differ from the declaration order without
 * changing any value. Where values are implicit they run from zero in declaration order, so
 * inserting or reordering members changes the stored number of every member after the change.
 */
using Galmeria.Acad;
using Galmeria.Common;
using Galmeria.Common.Nets;
using Galmeria.CAE;
using Galmeria.Kit;
using Galmeria.Reflection;
using Galmeria.Studio.DataBase;
using Galmeria.Utils;
using DB_Point = System.Data.SqlTypes.SqlDouble;


namespace Galmeria.SCS
  {
  /// <summary>
  /// Every member has an explicit int value, running consecutively from 2001 to 2098, so reordering
  /// members does not change their numbers. A new member needs a number not already used; the next
  /// free one after the run is 2099.
  /// </summary>
  public enum ScsDevices : int
    {
    Trace = 2001,
    Canal = 2002,
    Cord = 2003,
    Shell = 2004,
    Panel = 2005,
    Group = 2006,
    WorkPlace = 2007,
    PortObject = 2008,
    Port = 2009,
    UtpSocket = 2010,
    ElectricalSocket = 2011,
    SwitchUtpPanel = 2012,
    OrganaizerPanel = 2013,
    SwitchSocketPanel = 2014,
    RoomCircleNote = 2015,
    VerticalTrace = 2016,
    TraceUp = 2017,
    TraceDown = 2018,
    TraceUpDown = 2019,
    Commutator = 2020,
    GutterCanal = 2021,
    CabelCanal = 2022,
    TraceVirtual = 2023,
    JointVirtual = 2024,
    Joint = 2025,
    TextElement = 2026,
    Pipe = 2027,
    PhoneProfile = 2028,
    PhoneCross = 2029,
    GroupPort = 2030,
    CabelRecord = 2031,
    PlintModule = 2032,
    ProfilePlint = 2033,
    ProfilePlintPair = 2034,
    Atc = 2035,
    Hatch = 2036,
    ServiceColumn = 2037,
    RoomContour = 2038,
    WpCross = 2039,
    CabelSlave = 2040,
    CableOut = 2041,
    DbCabelRef = 2042,// объект типа DbCabel
    PwCalcResult = 2043,// Результаты расчета электрических нагрузок
    ElKzResult = 2044,// Результат расчета электрооборудования
    ElKzCurrent = 2045,// Расчетные токи электрооборудования
    LumRoomData = 2046,
    FloorContour = 2047,
    ScsPortMarkRec = 2048,// запись для хранения данных метки  RJ45 сокета
    ControlPanel = 2049,
    CcAngle = 2050,
    AngleData = 2051,
    Cork = 2052,
    GcBend = 2053,
    GcTCrossing = 2054,
    GcXCrossing = 2055,
    GcVerticalCrossing = 2056,
    TubeAngle = 2057,
    TubeTCrossing = 2058,
    TubeXCrossing = 2059,
    Fitting = 2060,
    CableFitting = 2061,
    TubeFitting = 2062,
    GutterFitting = 2063,
    CanalBolting = 2064,
    ShellUtility = 2065,
    GutterUtilitySet = 2066,
    PanelUtilitySet = 2067,
    PanelUtilityUnit = 2068,
    HatchUtilitySet = 2069,
    HatchUtilityUnit = 2070,
    ServiceColumnUtilityUnit = 2071,
    ServiceColumnUtilitySet = 2072,
    GutterPost = 2073,
    ShellUtilitySet = 2074,
    ModulePanel = 2075,
    PortModule = 2076,
    PhoneCrossUtilitySet = 2077,
    PhoneCrossUtilityUnit = 2078,
    CanalContainer = 2079,
    CanalUnit = 2080,
    CanalUtility = 2081,
    Material = 2082,
    MaterialUtilitySet = 2083,
    StructSchemaThread = 2084,
    SchemaBox = 2085,
    SchemaWorkPlace = 2086,
    GroupPanel = 2087,
    GcCork = 2088,
    SegmentCable = 2089,
    CustomUserCable = 2090,
    TraceCutNote = 2091,
    TraceCut = 2092,
    TraceCutOptions = 2093,
    CanalVolume = 2094,
    CableVolumeAttachment = 2095,
    CanalSpace = 2096,
    LightingAreaContour = 2097,
    SoundAmplifier = 2098,
    } // enum ScsDevices


  /// <summary>
  /// Группа кабеля в соответствии с рекомендациями ПУЭ
  /// </summary>
  [EnumAttribute(new object[] {
    PueCableGroupEnum.G_1, "Силовой (S > 16 мм^2)",
    PueCableGroupEnum.G_2, "Силовой (S <= 16 мм^2)",
    PueCableGroupEnum.G_3, "Силовой резервируемый (S > 16 мм^2)",
    PueCableGroupEnum.G_4, "Силовой резервируемый (S <= 16 мм^2)",
    PueCableGroupEnum.G_5, "Силовой резервный (S > 16 мм^2)",
    PueCableGroupEnum.G_6, "Силовой резервный (S <= 16 мм^2)",
    PueCableGroupEnum.G_7, "Рабочее освещение (S > 16 мм^2)",
    PueCableGroupEnum.G_8, "Рабочее освещение (S <= 16 мм^2)",
    PueCableGroupEnum.G_9, "Аварийное освещение (S > 16 мм^2)",
    PueCableGroupEnum.G_10, "Аварийное освещение (S <= 16 мм^2)",
    PueCableGroupEnum.G_11, "Ремонтное освещение (S > 16 мм^2)",
    PueCableGroupEnum.G_12, "Ремонтное освещение (S <= 16 мм^2)",
    PueCableGroupEnum.G_13, "Контрольная цепь (U > 42В)",
    PueCableGroupEnum.G_14, "Контрольная цепь (U <= 42В)",
    PueCableGroupEnum.G_15, "Искробезопасная цепь ",
    PueCableGroupEnum.G_16, "Другая" })]
  public enum PueCableGroupEnum : int 
    {
    // Values are explicit and start at 1, so no member has value 0, and a default-initialized
    // field of this type holds 0, which has no label in the table. G_1 through G_12 come in pairs
    // split by conductor section above or at most 16 mm², and G_13 and G_14 by circuit voltage
    // above or at most 42 V.
    G_1 = 1,
    G_2 = 2,

    G_3 = 3,
    G_4 = 4,

    G_5 = 5,
    G_6 = 6,

    G_7 = 7,
    G_8 = 8,

    G_9 = 9,
    G_10 = 10,

    G_11 = 11,
    G_12 = 12,

    G_13 = 13,
    G_14 = 14,

    G_15 = 15,
    G_16 = 16,
    } // enum PueCableGroup

  /// <summary>
  /// Варианты горизонтального расположения маркировки XP20 в качестве дополнителдьной
  /// к маркировке по габариту
  /// </summary>
  public enum HorizontalSizePositionType
    {
    /// <summary>
    /// Labels come from an EnumValue attribute on each member rather than from a table; NONE is 0,
    /// so a default-initialized value means no extra marking.
    /// </summary>
    [EnumValue("Нет")]
    NONE = 0,
    [EnumValue("Сверху")]
    TOP  = 1,
    [EnumValue("Снизу")]
    BOTTOM                = 2,
    [EnumValue("Со стороны опорной поверхности")]
    FOOTPLATE             = 3,
    /// <summary>
    /// FOOTPLATE and FOOTPLATE_BACK are, by their labels, the two opposite sides relative to the
    /// supporting surface.
    /// </summary>
    [EnumValue("Напротив опорной поверхности")]
    FOOTPLATE_BACK        = 4
    } // enum HorizontalSizePositionType


  /// <summary>
  ///  Варианты отображения маркировки XP20 по полкам,
  /// по габариту или одновременно по габариту и полкам
  /// </summary>
  public enum HorizontalSizeType
    {
    /// <summary>
    /// PLAINS_CLEARANCE is a separate member, not a bit combination of PLAINS and CLEARANCE: the
    /// values 0, 1 and 2 are sequential and the enum has no Flags attribute.
    /// </summary>
    [EnumValue("Полки")]
    PLAINS                = 0,
    [EnumValue("Габарит")]
    CLEARANCE             = 1,
    [EnumValue("Полки+Габарит")]
    PLAINS_CLEARANCE      = 2
    } // enum HorizontalSizeType

  /// <summary>
  /// Тип угла между осями провода (лотка)
  /// в зависимости от наличия и типа крышки на смонтированных лотках
  /// </summary>
  [EnumAttribute(new object[] {
    ScsAngleType.INSIDE, "Внутренний",
    ScsAngleType.OUTSIDE, "Внешний",
    ScsAngleType.PLAIN, "Плоский" })]
  public enum ScsAngleType : int
    {
    // The explicit values 0 to 2 match the table order, and the inline notes tie each one to what
    // is mounted at the product end: a cover, a partition, or neither.
    INSIDE = 0,     // с торца изделия смонтирована крышка
    OUTSIDE = 1,    // с торца изделия смонтирована перегородка
    PLAIN = 2       // с торца изделия нет ни крышки, ни перегородки
    } // enum ScsAngleType 

  /// <summary>
  /// Тип фурнитуры соединения кабельных каналов между собой
  /// </summary>
  [EnumAttribute(new object[] {
    ScsFittingTypeEnum.NONE, "Не задан",
    ScsFittingTypeEnum.ANGLE, "Угол",
    ScsFittingTypeEnum.TRIPLE, "Т-переход",
    ScsFittingTypeEnum.CROSS, "X-переход",
    ScsFittingTypeEnum.CUSTOM, "Задать вручную" })]
  public enum ScsFittingTypeEnum : int
    {
    // NONE at 0 is the default and is labelled as not set; CUSTOM at 4 means the fitting is
    // specified by hand.
    NONE = 0,
    ANGLE = 1,              // Фурнитура для L - перехода
    TRIPLE = 2,             // Фурнитура для T - перехода
    CROSS = 3,              // Фурнитура для X - перехода
    CUSTOM = 4              // Задается вручную
    } // enum ScsFittingTypeEnum

  // Вариант установки постов 
  [EnumAttribute(new object[] {
    PostSetMathodEnum.AUTO, "Автоматический",
    PostSetMathodEnum.MANUAL, "Ручной" })]
  public enum PostSetMathodEnum: int
    {
    // AUTO is 0, so an unset field means automatic post placement.
    AUTO=0,
    MANUAL=1
    } // enum PostSetMathodEnum

  /// <summary>
  /// Изгибы бывают прямого, или не прямого типа.
  /// </summary>
  [EnumConvert(ScsBendTypeEnum.OTHER, ScsBendTypeEnum.DIRECT)]
  [EnumAttribute(new object[] {
    ScsBendTypeEnum.ANGLE_45, "45",
    ScsBendTypeEnum.DIRECT, "90",
    ScsBendTypeEnum.OPTIONAL_0_45, "0-45",
    ScsBendTypeEnum.OPTIONAL, "0-90" })]
  public enum ScsBendTypeEnum : int
    {
    // Values are implicit: DIRECT 0, OTHER 1, OPTIONAL 2, ANGLE_45 3, OPTIONAL_0_45 4. The table
    // lists them as 45, 90, 0-45, 0-90, and that order does not affect these numbers.
    DIRECT,
    OTHER,
    OPTIONAL,
    ANGLE_45,
    OPTIONAL_0_45
    } // enum GcBendType

  /// <summary>
  /// NOT_SET is implicitly 0 and PUE 1, so a default value means that no grooming method has been
  /// chosen.
  /// </summary>
  [EnumAttribute(new object[] {
    GroomingMethodEnum.NOT_SET, "Не задан",
    GroomingMethodEnum.PUE, "По ПУЭ" })]
  public enum GroomingMethodEnum
    {
    NOT_SET,
    PUE
    } // enum  GroomingTypesEnum

  /// <summary>
  /// Has no display table, unlike its neighbours; the positional values run from RECT 0 to EMPTY 3.
  /// </summary>
  public enum GroomingSpaceTypeEnum
    {
    RECT,
    CIRCLE,
    LINEAR,
    EMPTY
    } // enum GroomingSpaceTypeEnum

  // Опоры кабельного канала
  [EnumAttribute(new object[] {
    ScsGcConsoleMountType.POST, "Стоечная",
    ScsGcConsoleMountType.WALL, "Настенная",
    ScsGcConsoleMountType.UNIVERSAL, "Универсальная",
    ScsGcConsoleMountType.CELL, "C-подвес",
    ScsGcConsoleMountType.L_WALL, "L-подвес" })]
  public enum ScsGcConsoleMountType : int
    {
    // POST 0, WALL 1, UNIVERSAL 2, CELL 3, L_WALL 4, in the same order as the table.
    POST,
    WALL, 
    UNIVERSAL,
    CELL,
    L_WALL
    } // enum ScsGcConsoleMountType : int

  // Варианты исполнения стойки кабельного канала
  [EnumAttribute(new object[] {
    ScsGcStandMountType.CELL, "Потолочная",
    ScsGcStandMountType.WALL, "Настенная",
    ScsGcStandMountType.FLOOR, "Напольная",
    ScsGcStandMountType.UNIVERSAL, "Универсальная" })]
  public enum ScsGcStandMountType : int 
    {
    // The declaration order gives CELL 0, WALL 1, UNIVERSAL 2, FLOOR 3, while the table lists
    // FLOOR before UNIVERSAL; the numbers follow the declaration only.
    CELL,
    WALL,
    UNIVERSAL,
    FLOOR
    } // enum ScsGcStandMountType

  // Визуализация стойки кабельного канала 
  [EnumAttribute(new object[] {
    ScsGcStandType.ONE_SIDE, "Односторонняя",
    ScsGcStandType.TWO_SIDE, "Двусторонняя" })]
  public enum ScsGcStandType : int 
    {
    // ONE_SIDE 0 is the default, and TWO_SIDE is 1.
    ONE_SIDE,
    TWO_SIDE
    } // enum ScsGcStandType

  /// <summary>
  /// Типы кабельных каналов
  /// </summary>
  [EnumAttribute(new object[] {
    ScsCanalTypeEnum.NONE, "Не задан",
    ScsCanalTypeEnum.CABLE, "Короб",
    ScsCanalTypeEnum.GUTTER, "Лоток",
    ScsCanalTypeEnum.TUBE, "Труба" })]
  public enum ScsCanalTypeEnum : int
    {
    // NONE 0, CABLE 1, GUTTER 2, TUBE 3; like ScsFittingTypeEnum, this enum reserves 0 for an
    // unset choice.
    NONE,
    CABLE,
    GUTTER,
    TUBE
    } // enum ScsCanalTypeEnum

  /// <summary>
  /// Дополнительные элементы в кабельном канале
  /// </summary>
  [EnumAttribute(new object[] {
    ScsCanalSupplementEnum.COVER, "Крышка",
    ScsCanalSupplementEnum.PARTITION, "Перегородка" })]
  public enum ScsCanalSupplementEnum : int
    {
    // COVER 0 and PARTITION 1 are the same two items whose presence at the product end the
    // ScsAngleType notes distinguish.
    COVER,
    PARTITION
    } // enum ScsCanalSupplementEnum

  /// <summary>
  /// SIZE_19 is 0, so the 19-inch size is the default; the quoted labels escape the inch mark as
  /// \".
  /// </summary>
  [EnumAttribute(new object[] {
    PanelSizeEnum.SIZE_19, "19\"",
    PanelSizeEnum.SIZE_10, "10\"" })]
  public enum PanelSizeEnum: int
    {
    SIZE_19 = 0,
    SIZE_10 = 1
    } // PanelSizeEnum

  [EnumAttribute(new object[] {
    ScsBoxMeasureUnit.IN_METERS, "В метрах",
    ScsBoxMeasureUnit.IN_SEGMENTS, "В сегментах" })]
  public enum ScsBoxMeasureUnit : int
    {
    // IN_SEGMENTS gets 1 implicitly, by following IN_METERS = 0.
    IN_METERS = 0,
    IN_SEGMENTS
    }

  /// <summary>
  /// Категория помещений - п. 1.1.13 ПУЭ-7
  /// </summary>
  [EnumAttribute(new object[] {
    EnvRoomCategoryEnum.Room_A, "А",
    EnvRoomCategoryEnum.Room_B, "Б",
    EnvRoomCategoryEnum.Room_B1, "В1",
    EnvRoomCategoryEnum.Room_B2, "В2",
    EnvRoomCategoryEnum.Room_B3, "В3",
    EnvRoomCategoryEnum.Room_B4, "В4",
    EnvRoomCategoryEnum.Room_G, "Г",
    EnvRoomCategoryEnum.Room_D, "Д" })]
  public enum EnvRoomCategoryEnum : int
    {
    // Positional values run from Room_A 0 to Room_D 7; traced, Room_B1 to Room_B4 are 2 to 5.
    Room_A,
    Room_B,
    Room_B1,
    Room_B2,
    Room_B3,
    Room_B4,
    Room_G,
    Room_D
    } // EnvRoomCategoryEnum

  /// <summary>
  /// Категорийность помещений, связанная с пожаро- и взрывоопасностью
  /// </summary>
  [EnumAttribute(new object[] {
    EnvFireCategoryEnum.Not_fire, "Непожароопасная",
    EnvFireCategoryEnum.Fire_P1, "П-I",
    EnvFireCategoryEnum.Fire_P2, "П-II",
    EnvFireCategoryEnum.Fire_P2a, "П-IIа",
    EnvFireCategoryEnum.Fire_P3, "П-III" })]
  public enum EnvFireCategoryEnum : int
    {
    // Not_fire is declared last and so has value 4, even though the table lists it first; Fire_P1
    // is 0 and is therefore the default.
    Fire_P1,
    Fire_P2,
    Fire_P2a,
    Fire_P3,
    Not_fire
    } // EnvFireCategoryEnum

  /// <summary>
  /// Категория среды по влажности
  /// </summary>
  [EnumAttribute(new object[] {
    EnvSurroundingEnum.Normal, "Нормальная",
    EnvSurroundingEnum.Moist, "Влажная",
    EnvSurroundingEnum.Raw, "Сырая",
    EnvSurroundingEnum.ExRaw, "Особо сырая",
    EnvSurroundingEnum.Dusty, "Пыльная",
    EnvSurroundingEnum.Hot, "Жаркая",
    EnvSurroundingEnum.ChemicalActivity, "Химически активная" })]
  public enum EnvSurroundingEnum : int
    {
    // Normal 0 is the default and ChemicalActivity is 6, both in table order.
    Normal,
    Moist,
    Raw,
    ExRaw,
    Dusty,
    Hot,
    ChemicalActivity
    } // EnvSurroundingEnum

  /// <summary>
  /// Категория светового восприятия помещения
  /// </summary>
  [EnumAttribute(new object[] {
    EnvLightLookCategoryEnum.Look_Ia, "Iа",
    EnvLightLookCategoryEnum.Look_Ib, "Iб",
    EnvLightLookCategoryEnum.Look_Ic, "Iв",
    EnvLightLookCategoryEnum.Look_Id, "Iг",
    EnvLightLookCategoryEnum.Look_IIa, "IIа",
    EnvLightLookCategoryEnum.Look_IIb, "IIб",
    EnvLightLookCategoryEnum.Look_IIc, "IIв",
    EnvLightLookCategoryEnum.Look_IId, "IIг",
    EnvLightLookCategoryEnum.Look_IIIa, "IIIа",
    EnvLightLookCategoryEnum.Look_IIIb, "IIIб",
    EnvLightLookCategoryEnum.Look_IIIc, "IIIв",
    EnvLightLookCategoryEnum.Look_IIId, "IIIг",
    EnvLightLookCategoryEnum.Look_IVa, "IVа",
    EnvLightLookCategoryEnum.Look_IVb, "IVб",
    EnvLightLookCategoryEnum.Look_IVc, "IVв",
    EnvLightLookCategoryEnum.Look_IVd, "IVг",
    EnvLightLookCategoryEnum.Look_Va, "Vа",
    EnvLightLookCategoryEnum.Look_Vb, "Vб",
    EnvLightLookCategoryEnum.Look_Vc, "Vв",
    EnvLightLookCategoryEnum.Look_Vd, "Vг",
    EnvLightLookCategoryEnum.Look_VI, "VI",
    EnvLightLookCategoryEnum.Look_VII, "VII",
    EnvLightLookCategoryEnum.Look_VIIIa, "VIIIа",
    EnvLightLookCategoryEnum.Look_VIIIb, "VIIIб",
    EnvLightLookCategoryEnum.Look_VIIIc, "VIIIв",
    EnvLightLookCategoryEnum.Look_VIIId, "VIIIг",
    EnvLightLookCategoryEnum.Look_A1, "А1",
    EnvLightLookCategoryEnum.Look_A2, "А2",
    EnvLightLookCategoryEnum.Look_B1, "Б1",
    EnvLightLookCategoryEnum.Look_B2, "Б2",
    EnvLightLookCategoryEnum.Look_VB1, "В1",
    EnvLightLookCategoryEnum.Look_VB2, "В2",
    EnvLightLookCategoryEnum.Look_G, "Г",
    EnvLightLookCategoryEnum.Look_D, "Д",
    EnvLightLookCategoryEnum.Look_E, "Е",
    EnvLightLookCategoryEnum.Look_GE1, "Ж1",
    EnvLightLookCategoryEnum.Look_GE2, "Ж2",
    EnvLightLookCategoryEnum.Look_Z1, "З1",
    EnvLightLookCategoryEnum.Look_Z2, "З2" })]
  public enum EnvLightLookCategoryEnum : int
    {
    // Positional values run from Look_Ia 0 to Look_Z2 38; traced, Look_VI is 20 and Look_A1 is 26,
    // so an insertion shifts every later value. Look_VB1 and Look_VB2 carry the labels В1 and В2,
    // which are the same as labels in EnvRoomCategoryEnum, but they are values of a different
    // enum.
    Look_Ia,
    Look_Ib,
    Look_Ic,
    Look_Id,
    Look_IIa,
    Look_IIb,
    Look_IIc,
    Look_IId,
    Look_IIIa,
    Look_IIIb,
    Look_IIIc,
    Look_IIId,
    Look_IVa,
    Look_IVb,
    Look_IVc,
    Look_IVd,
    Look_Va,
    Look_Vb,
    Look_Vc,
    Look_Vd,
    Look_VI,
    Look_VII,
    Look_VIIIa,
    Look_VIIIb,
    Look_VIIIc,
    Look_VIIId,
    Look_A1,
    Look_A2,
    Look_B1,
    Look_B2,
    Look_VB1,
    Look_VB2,
    Look_G,
    Look_D,
    Look_E,
    Look_GE1,
    Look_GE2,
    Look_Z1,
    Look_Z2
    } // EnvLightLookCategoryEnum

  /// <summary>
  /// Тип источника света
  /// </summary>
  [EnumAttribute(new object[] {
    EnvLightingTypeEnum.LN, "ЛН",
    EnvLightingTypeEnum.LL, "ЛЛ",
    EnvLightingTypeEnum.RLVD, "РЛВД",
    EnvLightingTypeEnum.DIOD, "СД" })]
  public enum EnvLightingTypeEnum : int
    {
    // LN 0 to DIOD 3, in the same order as the table.
    LN,
    LL,
    RLVD,
    DIOD
    } // EnvLightingTypeEnum

  /// <summary>
  /// Типы растра для изолиний
  /// </summary>
  [EnumAttribute(new object[] {
    IsolineDrawMode.ColorMap, "Цветовая гамма",
    IsolineDrawMode.Isolines, "Изолинии" })]
  public enum IsolineDrawMode : int
    {
    // ColorMap 0 is the default, and Isolines is 1.
    ColorMap,
    Isolines
    } // IsolineDrawMode
    
  }

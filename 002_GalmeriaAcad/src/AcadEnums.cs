/*
 * Declares the enums shared across the Acad layer: device kinds, joint levels, canal shapes, image
 * indices, insert point levels, left and right mode, line weights and note kinds. Three of them
 * carry an EnumAttribute whose object array alternates a value and its display label. Every member
 * has an explicit number, so reordering members keeps their values. Renumbering a member changes
 * what any integer already taken from it maps back to.
 */
using Galmeria.Reflection;

namespace Galmeria.Acad {

  /// <summary>
  /// Numbered from 100 to 106 without gaps.
  /// </summary>
  public enum AcadDevices {
    TextTable = 100,
    UtilitySet = 101,
    UtilityContainer = 102,
    UtilityUnit = 103,
    SystemLayer = 104,
    SchemaElement = 105,
    SchemaTrace = 106,
  }

  /// <summary>
  /// The same level names are numbered differently in InsertPoint3dGenType, so an integer cast
  /// between the two enums does not keep the name. InsertPoint3dGenType.UP (1) casts to
  /// AcadJointType.MIDLE, and AcadJointType.UP (3) casts to InsertPoint3dGenType.DOWN. MIDLE also
  /// exists in NoteTypeEnum, as 131.
  /// </summary>
  public enum AcadJointType {
    MIDLE = 1,
    DOWN = 2,
    UP = 3,
  }

  public enum CanalShape {
    /// <summary>
    /// NO is 0, so an unassigned CanalShape field reads as NO.
    /// </summary>
    NO = 0,
    CIRCLE = 1,
    RECT = 2,
    // a profile canal (010's trace generator builds profiles for it)
    PROFILE = 3,
  }

  /// <summary>
  /// Numbered from 0 to 17 without gaps.
  /// </summary>
  public enum Images {
    UtilityContainer = 0,
    UtilitySet = 1,
    UtilityUnit = 2,
    UgoDb = 3,
    Edit = 4,
    Update = 5,
    Dwg = 6,
    Remove = 7,
    AddUtility = 8,
    Folder = 9,
    Material = 10,
    // The pictures of the tray configuration parts and canal units (014); blank placeholders.
    Gutter = 11,
    Galmeria = 12,
    Camera = 13,
    Group = 14,
    PicNone = 15,
    Section = 16,
    Marker = 17,
  }

  public enum InsertPoint3dGenType {
    UP = 1,
    MIDDLE = 2,
    DOWN = 3,
  }

  /// <summary>
  /// The array alternates value and label, one pair per member.
  /// </summary>
  [EnumAttribute(new object[] { LeftModeType.LEFT_MODE, "Левый", LeftModeType.RIGHT_MODE, "Правый" })]
  public enum LeftModeType {
    LEFT_MODE = 1,
    RIGHT_MODE = 2,
  }

  /// <summary>
  /// Each label is the member's value divided by 100, written with a comma as decimal separator.
  /// For example, kLnWt053 is 53 and shows as 0,53. Default is listed first here although it is
  /// declared last.
  /// </summary>
  [EnumAttribute(new object[] {
    LineWeigh.Default, "По умолчанию",
    LineWeigh.kLnWt000, "0,00",
    LineWeigh.kLnWt005, "0,05",
    LineWeigh.kLnWt009, "0,09",
    LineWeigh.kLnWt013, "0,13",
    LineWeigh.kLnWt015, "0,15",
    LineWeigh.kLnWt018, "0,18",
    LineWeigh.kLnWt020, "0,20",
    LineWeigh.kLnWt025, "0,25",
    LineWeigh.kLnWt030, "0,30",
    LineWeigh.kLnWt035, "0,35",
    LineWeigh.kLnWt040, "0,40",
    LineWeigh.kLnWt050, "0,50",
    LineWeigh.kLnWt053, "0,53",
    LineWeigh.kLnWt060, "0,60",
    LineWeigh.kLnWt070, "0,70",
    LineWeigh.kLnWt080, "0,80",
    LineWeigh.kLnWt090, "0,90",
    LineWeigh.kLnWt100, "1,00",
    LineWeigh.kLnWt106, "1,06",
    LineWeigh.kLnWt120, "1,20",
    LineWeigh.kLnWt140, "1,40",
    LineWeigh.kLnWt158, "1,58",
    LineWeigh.kLnWt200, "2,00",
    LineWeigh.kLnWt211, "2,11" })]
  public enum LineWeigh {
    // Default is -1, outside the 0 to 211 range of the weights, so it cannot coincide with a real
    // weight.
    kLnWt000 = 0,
    kLnWt005 = 5,
    kLnWt009 = 9,
    kLnWt013 = 13,
    kLnWt015 = 15,
    kLnWt018 = 18,
    kLnWt020 = 20,
    kLnWt025 = 25,
    kLnWt030 = 30,
    kLnWt035 = 35,
    kLnWt040 = 40,
    kLnWt050 = 50,
    kLnWt053 = 53,
    kLnWt060 = 60,
    kLnWt070 = 70,
    kLnWt080 = 80,
    kLnWt090 = 90,
    kLnWt100 = 100,
    kLnWt106 = 106,
    kLnWt120 = 120,
    kLnWt140 = 140,
    kLnWt158 = 158,
    kLnWt200 = 200,
    kLnWt211 = 211,
    Default = -1,
  }

  [EnumAttribute(new object[] { NoteModeType.MND_VIEW, "Выноска", NoteModeType.MLINE_VIEW, "Мультистрочная выноска", NoteModeType.INCLINE_VIEW, "Уклон" })]
  public enum NoteModeType {
    MND_VIEW = 1,
    MLINE_VIEW = 2,
    INCLINE_VIEW = 3,
  }

  /// <summary>
  /// Values come in groups with gaps: 1 to 5, 20 to 28, 30, 40 to 45, then 100 upward. Members from
  /// 100 follow ordinal name order. A name added in that order still needs its own unused explicit
  /// number, and the first free one after the list is 158.
  /// </summary>
  public enum NoteTypeEnum {
    WS_LABEL_NOTE = 1,
    WS_LABEL_DIAM_NOTE = 2,
    WS_LABEL_HEIGHT_NOTE = 3,
    WS_DIAM_NOTE = 4,
    WS_LEVEL_NOTE = 5,
    WS_TYPE_1 = 20,
    WS_TYPE_2 = 21,
    WS_TYPE_3 = 22,
    WS_TYPE_4 = 23,
    WS_TYPE_5 = 24,
    WS_TYPE_6 = 25,
    WS_TYPE_7 = 26,
    WS_TYPE_8 = 27,
    WS_TYPE_9 = 28,
    WS_INCLINE_NOTE = 30,
    EL_SWITCH_NOTE = 40,
    EL_GROUP_NOTE = 41,
    EL_THREAD_NOTE = 42,
    EL_TRACE_NAME_NOTE = 43,
    EL_THREAD_CUTS = 44,
    OPS_TYPE_2 = 45,
    // The note kinds that 014's objects name (traces, canals, shells); numbered on from 100.
    ATTACHED = 100,
    ATTACHED_WITH_LINE = 101,
    AUTONOTE = 102,
    AUTONOTE_WITH_LINE = 103,
    Amount = 104,
    ArrowConnected = 105,
    ArrowIndividual = 106,
    Attention = 107,
    BRIEF = 108,
    Callout = 109,
    Canal = 110,
    CanalSection = 111,
    Custom = 112,
    Custom1 = 113,
    Custom2 = 114,
    Custom3 = 115,
    Custom4 = 116,
    DataTableShowCanal = 117,
    DataTableShowDatas = 118,
    DataTableShowTrass = 119,
    Date = 120,
    Description = 121,
    Dimension = 122,
    Full = 123,
    IdDbName = 124,
    IdGlobalDesignation = 125,
    IdReferenceDesignation = 126,
    IdTitleName = 127,
    IdWholeName = 128,
    LONG = 129,
    Legend = 130,
    MIDLE = 131,
    Main = 132,
    Mark = 133,
    Marking = 134,
    Name = 135,
    NameAndFunc = 136,
    NgNetName = 137,
    NgSegmentsContainer = 138,
    Number = 139,
    Panels = 140,
    Reserve = 141,
    ScsCanalLevelNote = 142,
    ScsDbCanalName = 143,
    ScsLevelCanal = 144,
    ScsPathName = 145,
    Short = 146,
    Specification = 147,
    TRACE_CANAL = 148,
    TRACE_CANAL_LINE = 149,
    TRACE_NAME = 150,
    ThreadCuts = 151,
    ThreadLevel = 152,
    Topology = 153,
    TraceName = 154,
    TubeNumber = 155,
    Type = 156,
    VERY_LONG = 157,
  }
}

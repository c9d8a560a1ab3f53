namespace Galmeria.SCS
{
	// The enums of the cable tray (Gc), cable channel (Cc) and tube (Tb) model with the members their callers use.
	// Where a DynamicPropertyFilter or a stored int names a value, the member keeps that number.

	/// <summary>Fitting kinds of a tray run; BEND is the default of a new fitting.</summary>
	public enum ScsGutterFittingTypeEnum
	{
		BEND,
		VERTICAL_BEND_INNER,
		VERTICAL_BEND_OUTER,
		TRIPLE,
		CROSS,
		CORK,
		HORIZONTAL_PASSAGE,
		VERTICAL_PASSAGE,
		VERTICAL_BENT_UNIVERSE,
		JOINT,
		COLLAR,
		OTHER
	}

	/// <summary>Fitting kinds of a cable channel; TRIPLE (4) and OTHER (5) as DbScsCableFitting's filters read them.</summary>
	public enum ScsCableFittingTypeEnum
	{
		PLAIN_ANGLE = 0,
		INSIDE_ANGLE = 1,
		OUTSIDE_ANGLE = 2,
		CORK = 3,
		TRIPLE = 4,
		OTHER = 5,
		JOINT = 6
	}

	/// <summary>Fitting kinds of a tube run, numbered as DbScsTubeFitting's filters read them.</summary>
	public enum ScsTubeFittingTypeEnum
	{
		ANGLE = 1,
		TRIPLE = 2,
		CROSS = 3,
		OTHER = 4
	}

	/// <summary>Fastening parts of a tray.</summary>
	public enum ScsGutterBoltingTypeEnum
	{
		CONSOLE,
		CROSSBAR,
		CRAMP,
		CONNECTOR,
		CRONSH,
		HUNGER,
		POST,
		PROFILE,
		STUD,
		SUPPORT,
		OTHER
	}

	/// <summary>How a tray level is held on its stand; NO: no level part.</summary>
	public enum DbGcKnotLevelType
	{
		NO,
		CONSOLE,
		L_BRACKET,
		C_BRACKET,
		CRAMP,
		CROSSBAR,
		PROFILE
	}

	/// <summary>Tray accessories.</summary>
	public enum DbGcMsAcceesoryType
	{
		PLAIN_JOINT,
		PLAIN_RIGED,
		SWIVEL_H,
		SWIVEL_V,
		PASS_H,
		PASS_V,
		BRANCH_U,
		FOOT_ANGLE,
		OTHER
	}

	/// <summary>By which tray sizes an accessory is picked: width, height or both.</summary>
	public enum DbGcMsAcceesorySelectType
	{
		SEL_W,
		SEL_H,
		SEL_W_H,
		SEL_DELW_H,
		SEL_DELH_W
	}

	/// <summary>Kinds of tray covers: 0 straight; 0–3 have one width, 4–6 two (DbScsGutterSupplement's filters).</summary>
	public enum ScsGcCoverType
	{
		STRIGHT = 0,
		BEND = 1,
		VERTICAL_BEND_INNER = 2,
		VERTICAL_BEND_OUTER = 3,
		TRIPLE = 4,
		CROSS = 5,
		HORIZONTAL_PASSAGE = 6,
		VERTICAL_PASSAGE = 7,
		// A cover glued on, counted by length (the supplements' specification).
		WITH_GLUE = 8
	}

	/// <summary>Tray kinds.</summary>
	public enum ScsGutterType
	{
		UNKNOWN,
		PERFO,
		NOT_PERFO,
		LADDER,
		WIRED
	}

	/// <summary>Passage kinds of a tray fitting (stored as an int).</summary>
	public enum ScsGutterPassageType
	{
		HORIZONTAL,
		VERTICAL
	}

	/// <summary>Vertical bend angles.</summary>
	public enum ScsVerticalBendTypeEnum
	{
		ANGLE_90,
		ANGLE_45,
		ANGLE_0_90,
		OTHER
	}

	/// <summary>Universal vertical bend angles.</summary>
	public enum ScsVerticalUniversalBendTypeEnum
	{
		ANGLE_90,
		OTHER
	}

	/// <summary>Universal vertical bend models.</summary>
	public enum ScsVerticalUniversalBendType
	{
		PM90
	}

	/// <summary>Which vertical sizes a tray section drawing shows.</summary>
	public enum VertucalSizeType
	{
		LEVELS,
		CLEARANCE,
		LEVELS_CLEARANCE
	}

	/// <summary>Where the vertical sizes stand.</summary>
	public enum VertucalSizePositionType
	{
		NONE,
		LEFT,
		PLAIN,
		PLAIN_BACK
	}

	/// <summary>Direction of a post from its tray.</summary>
	public enum ScsPostType
	{
		UP,
		DOWN,
		UP_DOWN
	}

	/// <summary>Cabinet parts; OTHER (7) as ScsShellDistr's filter reads it.</summary>
	public enum ScsShellUtilityTypeEnum
	{
		PANEL = 0,
		SHELF = 1,
		SHELL_DOOR = 2,
		FAN_BLOCK = 3,
		FOUNDATION = 4,
		HEAD = 5,
		LOCK = 6,
		OTHER = 7
	}

	/// <summary>How the count of cables in a channel is limited.</summary>
	public enum ScsRestrictionCablesInCanalEnum
	{
		BY_VOLUME,
		BY_NUMBER
	}

	/// <summary>The separator between a segment cable's parts in its label.</summary>
	public enum ScsSegmentCableSeparatorEnum
	{
		DASH,
		DOT
	}

	/// <summary>How a segment cable's threads are labelled.</summary>
	public enum ScsSegmentCableThreadLabelEnum
	{
		STRING,
		NUMBER
	}

	/// <summary>Fire notification types of a room (N1–N5).</summary>
	public enum ScsTypeOfFireNotification
	{
		N1,
		N2,
		N3,
		N4,
		N5
	}

	/// <summary>Cover kinds of a cable channel supplement.</summary>
	public enum ScsCoverType
	{
		WITHOUT_GLUE,
		WITH_GLUE
	}

	/// <summary>Names of the properties that the tray dialogs' DynamicPropertyFilter reads.</summary>
	public static class BrowserVisibleMemberNames
	{
		public const string ShowDbProfileLength = "ShowDbProfileLength";
		public const string ShowDbShelf = "ShowDbShelf";
		public const string ShowLinkToDbFields = "ShowLinkToDbFields";
	}

	/// <summary>
	/// The UgoType ids of 014's drawing objects that the files name instead of a number (each unique among the
	/// ids of the tree).
	/// </summary>
	public static class UgoTypes
	{
		public const int SimpleCanal = 2100;
		public const int Gutter = 2101;
		public const int Cabel = 2102;
		public const int CanalUtility = 2103;
		public const int Joint = 2104;
		public const int ScsLumRoomData = 2105;
		public const int Trace = 2106;
		public const int RoomCircle = 2107;
		public const int ScsTraceCut = 2108;
		public const int TUBE_PIPE = 2109;
		public const int OUT_CABLE = 2110;
		public const int CaeMaterialUtility = 2111;
	}
}

namespace Galmeria.SCS.CableGrooming
{
	/// <summary>How cables are laid in a grooming space.</summary>
	public enum CableGroomingTypeEnum
	{
		MULTI_LAYER,
		SINGLE_LAYER_WITHOUT_SPACE,
		SINGLE_LAYER_SAME_DIAMETER
	}

	/// <summary>Where mutually reserving cables go.</summary>
	public enum ScsCablePlace
	{
		SAME_TRACE,
		DIFFERENT_TRACES
	}

	/// <summary>How circuits of one kind are separated.</summary>
	public enum ScsCircuitArrangement
	{
		SAME_SHELF,
		DIFFERENT_SHELFS,
		DIFFERENT_TRACES
	}

	/// <summary>Where control cables lie against power cables.</summary>
	public enum ScsControlCableArrangement
	{
		SAME_SHELF,
		DIFFERENT_SHELFS
	}
}

namespace Galmeria.CAE.Wire
{
	/// <summary>The TripleType values of DbGcTriple: U (0, TripleU) and Y (any other, TripleY).</summary>
	public static class TripleType
	{
		public const int U = 0;
		public const int Y = 1;
	}

	/// <summary>The CrossType values of DbGcCross: U (0, CrossU) and Y (any other, CrossY).</summary>
	public static class CrossType
	{
		public const int U = 0;
		public const int Y = 1;
	}

	/// <summary>The PassageType values of DbGcMsPassage: H (0, HPassage) and V (any other, VPassage).</summary>
	public static class PassageType
	{
		public const int H = 0;
		public const int V = 1;
	}
}

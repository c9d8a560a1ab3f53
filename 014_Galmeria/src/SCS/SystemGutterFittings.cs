/*
 * Holds the fittings, covers, accessories and material units chosen for one system gutter, grouped
 * into twenty numbered sections: straight runs, horizontal and vertical bends, T and X junctions,
 * transitions, joints and end caps. Chosen fittings and covers are plain settable properties.
 * Accessory lists live in fields that setters can replace, while the junction and transition
 * fitting and cover lists are fixed instances that callers fill in place. Each Materials property
 * is rebuilt on every read: IsGutterConfig checks that the wrapped gutter has both a Gutter and a
 * Configuration, then GetUnits returns the DbUtilityUnit children of the matching configuration
 * part.
 */
using System.Collections.Generic;
using Galmeria.Reflection;
using System.ComponentModel;
using Galmeria.Acad;
using Galmeria.Studio.Tree;
using Galmeria.SCS.DbObjects;

namespace Galmeria.SCS
{
    /// <summary>
    /// Each numbered region is one section. The attributes on its members give a Russian label
    /// (Крышка is cover, Аксессуары is accessories, Материалы is materials), a shared category
    /// string with the section number, and an order value. Sections 1 to 20 all hang off the same
    /// SystemGutter, so changing that property changes every materials list at once.
    /// </summary>
    public class SystemGutterFittings
    {

        #region Fields

        /// <summary>
        /// The accessory lists start empty rather than null, so callers can add to them at once
        /// without a null check. Each one has a public setter that swaps in a new list. A caller
        /// that keeps a reference to the old list will not see items added after the swap.
        /// </summary>
        private List<DbGcMsAcceesoryWrp> _dbBendAcessories = new List<DbGcMsAcceesoryWrp>();
        private List<DbGcMsAcceesoryWrp> _dbBendAngle45Acessories = new List<DbGcMsAcceesoryWrp>();
        private List<DbGcMsAcceesoryWrp> _dbBendOptionalAcessories = new List<DbGcMsAcceesoryWrp>();
        private List<DbGcMsAcceesoryWrp> _dbBendOptional45Acessories = new List<DbGcMsAcceesoryWrp>();
        private List<DbGcMsAcceesoryWrp> _dbVBendInnerAngle90Acessories = new List<DbGcMsAcceesoryWrp>();
        private List<DbGcMsAcceesoryWrp> _dbVBendInnerAngle45Acessories = new List<DbGcMsAcceesoryWrp>();
        private List<DbGcMsAcceesoryWrp> _dbVBendInnerAngle0To90Acessories = new List<DbGcMsAcceesoryWrp>();
        private List<DbGcMsAcceesoryWrp> _dbVBendOuterAngle90Acessories = new List<DbGcMsAcceesoryWrp>();
        private List<DbGcMsAcceesoryWrp> _dbVBendOuterAngle45Acessories = new List<DbGcMsAcceesoryWrp>();
        private List<DbGcMsAcceesoryWrp> _dbVBendOuterAngle0To90Acessories = new List<DbGcMsAcceesoryWrp>();
        private List<DbGcMsAcceesoryWrp> _dbVBendUniversalAcessories = new List<DbGcMsAcceesoryWrp>();
        /// <summary>
        /// The T and X junctions with a width change and the horizontal and vertical transitions
        /// hold several fittings and covers, one per width combination. These lists are readonly
        /// and their properties have no setter, so the same instance lives for the whole object and
        /// callers change it only by adding or removing items.
        /// </summary>
        private readonly List<DbScsGcFitting> _dbTriplesU = new List<DbScsGcFitting>();
        private readonly List<DbScsGcCoverUnit> _dbTripleUCovers = new List<DbScsGcCoverUnit>();
        private List<DbGcMsAcceesoryWrp> _dbTripleUAcessories = new List<DbGcMsAcceesoryWrp>();
        private List<DbGcMsAcceesoryWrp> _dbTripleYAcessories = new List<DbGcMsAcceesoryWrp>();
        private readonly List<DbScsGcFitting> _dbCrossesU = new List<DbScsGcFitting>();
        private readonly List<DbScsGcCoverUnit> _dbCrossUCovers = new List<DbScsGcCoverUnit>();
        private List<DbGcMsAcceesoryWrp> _dbCrossUAcessories = new List<DbGcMsAcceesoryWrp>();
        private List<DbGcMsAcceesoryWrp> _dbCrossYAcessories = new List<DbGcMsAcceesoryWrp>();
        private readonly List<DbScsGcFitting> _dbHPassages = new List<DbScsGcFitting>();
        private readonly List<DbScsGcCoverUnit> _dbHPassageCovers = new List<DbScsGcCoverUnit>();
        private List<DbGcMsAcceesoryWrp> _dbHPassageAcessories = new List<DbGcMsAcceesoryWrp>();
        private readonly List<DbScsGcFitting> _dbVPassages = new List<DbScsGcFitting>();
        private readonly List<DbScsGcCoverUnit> _dbVPassageCovers = new List<DbScsGcCoverUnit>();
        private List<DbGcMsAcceesoryWrp> _dbVPassageAcessories = new List<DbGcMsAcceesoryWrp>();
        private List<DbGcMsAcceesoryWrp> _dbJointAcessories = new List<DbGcMsAcceesoryWrp>();
        /// <summary>
        /// This one static list is handed out by every materials getter, on every instance,
        /// whenever the gutter or its configuration is missing. A caller that adds to it would
        /// change what all other callers get in that case. GetUnits, by contrast, builds a fresh
        /// empty list for a missing part.
        /// </summary>
        static List<DbUtilityUnit> emptyList = new List<DbUtilityUnit>();

        #endregion

        /// <summary>
        /// Stores the gutter as given, with no null check. The fittings and accessory properties
        /// work without it, but any materials getter dereferences SystemGutter and needs it to be
        /// non-null by the time it is read.
        /// </summary>
        public SystemGutterFittings(DbGcSystemGutter gutter)
        {
            SystemGutter = gutter;
        }

        #region Properties

        /// <summary>
        /// This is the only link to the configuration that feeds every materials list. It can be
        /// reassigned after construction, and the materials getters will follow the new value on
        /// their next read because nothing is cached.
        /// </summary>
        public DbGcSystemGutter SystemGutter { get; set; }

        /// <summary>
        /// True only when the gutter has both a Gutter and a Configuration. Every materials getter
        /// checks this first, so a gutter whose tray or configuration is not chosen yet shows no
        /// materials instead of throwing. For example, a Gutter with a null Configuration gives
        /// false, and DbBendUnits returns the shared empty list.
        /// </summary>
        private bool IsGutterConfig
        {
            get
            {
                // The Gutter is tested even though the getters read only Configuration afterwards,
                // so materials stay hidden until a tray is chosen as well.
                if (SystemGutter.Gutter == null)
                {
                    return false;
                }
                if (SystemGutter.Configuration == null)
                {
                    return false;
                }
                return true;
            }
        }

        #region Секция 1

        /// <summary>
        /// The straight section has only a cover and a partition. It has no fitting, accessory list
        /// or materials list, unlike the bend and junction sections below.
        /// </summary>
        [PropertyOrder(201)]
        [PropertyAttribute(Text = "Крышка", Category = " 1. Секция прямая")]
        public DbScsGutterCover DbCover { get; set; }

        [PropertyAttribute(Text = "Перегородка", Category = " 1. Секция прямая")]
        [PropertyOrder(202)]
        public DbScsGutterPartition DbGutterPartition { get; set; }

        #endregion

        #region Секция 2

        /// <summary>
        /// Sections 2 to 12 repeat one pattern: a single chosen fitting (Угол), usually a single
        /// cover, a replaceable accessory list, and a materials list read from one configuration
        /// part.
        /// </summary>
        [PropertyOrder(203)]
        [PropertyAttribute(Text = "Угол", Category = " 2. Секция угловая горизонтальная на 90 градусов")]
        public DbScsGcFitting DbBend { get; set; }

        [PropertyOrder(204)]
        [PropertyAttribute(Text = "Крышка", Category = " 2. Секция угловая горизонтальная на 90 градусов")]
        public DbScsGcCoverUnit DbBendCover { get; set; }

        /// <summary>
        /// The getter returns the live field, so items added through it stay in this object.
        /// Assigning a list replaces the field outright, and assigning null would make this getter
        /// return null.
        /// </summary>
        [PropertyAttribute(Text = "Аксессуары", Category = " 2. Секция угловая горизонтальная на 90 градусов")]
        [PropertyOrder(205)]
        public List<DbGcMsAcceesoryWrp> DbBendAcessories
        {
            get
            {
                return _dbBendAcessories;
            }
            set
            {
                _dbBendAcessories = value;
            }
        }

        /// <summary>
        /// This section reads its materials from Configuration.HBend90. The list has no setter,
        /// because it is worked out from the configuration on each read rather than stored here.
        /// </summary>
        [PropertyAttribute(Text = "Материалы", Category = " 2. Секция угловая горизонтальная на 90 градусов")]
        [PropertyOrder(206)]
        public List<DbUtilityUnit> DbBendUnits
        {
            get
            {
                if (!IsGutterConfig)
                {
                    return emptyList;
                }
                // Only reached when IsGutterConfig is true, so Configuration is non-null here.
                // HBend90 itself may still be null, and GetUnits handles that case.
                return GetUnits(SystemGutter.Configuration.HBend90);
            }
        }

        /// <summary>
        /// Shared by all materials getters to turn a configuration part into its utility-unit
        /// children. It handles the second level of absence, where the configuration exists but
        /// this particular part is not set, and returns a new empty list instead of failing.
        /// </summary>
        List<DbUtilityUnit> GetUnits(DbGcMsPart part)
        {
            if (part == null)
            {
                // A new list is built on each call, so callers may change it without affecting
                // other sections or later reads.
                return new List<DbUtilityUnit>();
            }

            // Whatever GetChildren returns for DbUtilityUnit is passed straight through. This
            // method adds no filtering or ordering of its own.
            return part.GetChildren<DbUtilityUnit>();
        }
        #endregion

        #region Секция 3

        /// <summary>
        /// Horizontal 45 degree bend, set up the same way as the 90 degree section. Only the
        /// configuration part it reads for materials differs.
        /// </summary>
        [PropertyAttribute(Text = "Угол", Category = " 3. Секция угловая горизонтальная на 45 градусов")]
        [PropertyOrder(205)]
        public DbScsGcFitting DbBendAngle45 { get; set; }

        [PropertyOrder(206)]
        [PropertyAttribute(Text = "Крышка ", Category = " 3. Секция угловая горизонтальная на 45 градусов")]
        public DbScsGcCoverUnit DbBendCoverAngle45 { get; set; }

        [PropertyOrder(207)]
        [PropertyAttribute(Text = "Аксессуары", Category = " 3. Секция угловая горизонтальная на 45 градусов")]
        public List<DbGcMsAcceesoryWrp> DbBendAngle45Acessories
        {
            get
            {
                return _dbBendAngle45Acessories;
            }
            set
            {
                _dbBendAngle45Acessories = value;
            }
        }

        /// <summary>
        /// Reads Configuration.HBend45. If this part is null but the configuration exists, the
        /// result is a fresh empty list, not the shared one.
        /// </summary>
        [PropertyAttribute(Text = "Материалы", Category = " 3. Секция угловая горизонтальная на 45 градусов")]
        [PropertyOrder(208)]
        public List<DbUtilityUnit> DbBend45Units
        {
            get
            {
                if (!IsGutterConfig)
                {
                    return emptyList;
                }
                return GetUnits(SystemGutter.Configuration.HBend45);
            }
        }

        #endregion

        #region Секция 4

        /// <summary>
        /// The horizontal bend with a free angle in the 0 to 90 degree range (per its category) has
        /// its own fitting and cover slots, apart from the fixed 90 and 45 degree ones.
        /// </summary>
        [PropertyAttribute(Text = "Угол", Category = " 4. Секция угловая горизонтальная на 0-90 градусов")]
        [PropertyOrder(207)]
        public DbScsGcFitting DbBendOptional { get; set; }

        [PropertyAttribute(Text = "Крышка ", Category = " 4. Секция угловая горизонтальная на 0-90 градусов")]
        [PropertyOrder(208)]
        public DbScsGcCoverUnit DbBendCoverOptional { get; set; }

        [PropertyAttribute(Text = "Аксессуары", Category = " 4. Секция угловая горизонтальная на 0-90 градусов")]
        [PropertyOrder(209)]
        public List<DbGcMsAcceesoryWrp> DbBendOptionalAcessories
        {
            get
            {
                return _dbBendOptionalAcessories;
            }
            set
            {
                _dbBendOptionalAcessories = value;
            }
        }

        /// <summary>
        /// Materials come from Configuration.HBend0to90.
        /// </summary>
        [PropertyAttribute(Text = "Материалы", Category = " 4. Секция угловая горизонтальная на 0-90 градусов")]
        [PropertyOrder(208)]
        public List<DbUtilityUnit> DbBendOpttionalUnits
        {
            get
            {
                if (!IsGutterConfig)
                {
                    return emptyList;
                }
                return GetUnits(SystemGutter.Configuration.HBend0to90);
            }
        }
        #endregion

        #region Секция 5

        /// <summary>
        /// Horizontal bend for any angle from 0 to 45 degrees, following the same fitting, cover,
        /// accessories and materials layout.
        /// </summary>
        [PropertyOrder(209)]
        [PropertyAttribute(Text = "Угол", Category = " 5. Секция угловая горизонтальная на 0-45 градусов")]
        public DbScsGcFitting DbBendOptional45 { get; set; }

        [PropertyOrder(210)]
        [PropertyAttribute(Text = "Крышка", Category = " 5. Секция угловая горизонтальная на 0-45 градусов")]
        public DbScsGcCoverUnit DbBendCoverOptional45 { get; set; }

        [PropertyAttribute(Text = "Аксессуары", Category = " 5. Секция угловая горизонтальная на 0-45 градусов")]
        [PropertyOrder(211)]
        public List<DbGcMsAcceesoryWrp> DbBendOptional45Acessories
        {
            get
            {
                return _dbBendOptional45Acessories;
            }
            set
            {
                _dbBendOptional45Acessories = value;
            }
        }

        /// <summary>
        /// Reads Configuration.HBend0to45, using the same two-step fallback: the shared empty list
        /// when the gutter is not configured, a new empty list when this part is null.
        /// </summary>
        [PropertyOrder(212)]
        [PropertyAttribute(Text = "Материалы", Category = " 5. Секция угловая горизонтальная на 0-45 градусов")]
        public List<DbUtilityUnit> DbBendOpttional45Units
        {
            get
            {
                if (!IsGutterConfig)
                {
                    return emptyList;
                }
                return GetUnits(SystemGutter.Configuration.HBend0to45);
            }
        }

        #endregion

        #region Секция 6

        /// <summary>
        /// Sections 6 to 8 are the inner vertical bends at 90, 45 and 0 to 90 degrees. Each has its
        /// own fitting, cover and accessory slots.
        /// </summary>
        [PropertyAttribute(Text = "Угол", Category = " 6. Секция угловая вертикальная внутренняя на 90 градусов")]
        [PropertyOrder(211)]
        public DbScsGcFitting DbVBendInnerAngle90 { get; set; }

        [PropertyOrder(212)]
        [PropertyAttribute(Text = "Крышка", Category = " 6. Секция угловая вертикальная внутренняя на 90 градусов")]
        public DbScsGcCoverUnit DbVBendInnerCoverAngle90 { get; set; }

        [PropertyOrder(213)]
        [PropertyAttribute(Text = "Аксессуары", Category = " 6. Секция угловая вертикальная внутренняя на 90 градусов")]
        public List<DbGcMsAcceesoryWrp> DbVBendInnerAngle90Acessories
        {
            get
            {
                return _dbVBendInnerAngle90Acessories;
            }
            set
            {
                _dbVBendInnerAngle90Acessories = value;
            }
        }

        /// <summary>
        /// Materials for the inner 90 degree vertical bend come from Configuration.VBendInner90.
        /// </summary>
        [PropertyAttribute(Text = "Материалы", Category = " 6. Секция угловая вертикальная внутренняя на 90 градусов")]
        [PropertyOrder(214)]
        public List<DbUtilityUnit> DbVBendInnerAngle90Units
        {
            get
            {
                if (!IsGutterConfig)
                {
                    return emptyList;
                }
                return GetUnits(SystemGutter.Configuration.VBendInner90);
            }
        }
        #endregion

        #region Секция 7

        /// <summary>
        /// Inner vertical bend at 45 degrees. It keeps its own fitting, cover and accessory slots,
        /// separate from the 90 degree section.
        /// </summary>
        [PropertyAttribute(Text = "Угол", Category = " 7. Секция угловая вертикальная внутренняя на 45 градусов")]
        [PropertyOrder(212)]
        public DbScsGcFitting DbVBendInnerAngle45 { get; set; }

        [PropertyOrder(213)]
        [PropertyAttribute(Text = "Крышка", Category = " 7. Секция угловая вертикальная внутренняя на 45 градусов")]
        public DbScsGcCoverUnit DbVBendInnerCoverAngle45 { get; set; }

        [PropertyOrder(214)]
        [PropertyAttribute(Text = "Аксессуары", Category = " 7. Секция угловая вертикальная внутренняя на 45 градусов")]
        public List<DbGcMsAcceesoryWrp> DbVBendInnerAngle45Acessories
        {
            get
            {
                return _dbVBendInnerAngle45Acessories;
            }
            set
            {
                _dbVBendInnerAngle45Acessories = value;
            }
        }

        /// <summary>
        /// Reads Configuration.VBendInner45.
        /// </summary>
        [PropertyAttribute(Text = "Материалы", Category = " 7. Секция угловая вертикальная внутренняя на 45 градусов")]
        [PropertyOrder(215)]
        public List<DbUtilityUnit> DbVBendInnerAngle45Units
        {
            get
            {
                if (!IsGutterConfig)
                {
                    return emptyList;
                }
                return GetUnits(SystemGutter.Configuration.VBendInner45);
            }
        }
        #endregion

        #region Секция 8

        /// <summary>
        /// Inner vertical bend for angles in the 0 to 90 degree range.
        /// </summary>
        [PropertyOrder(214)]
        [PropertyAttribute(Text = "Угол", Category = " 8. Секция угловая вертикальная внутренняя на 0-90 градусов")]
        public DbScsGcFitting DbVBendInnerAngle0To90 { get; set; }

        [PropertyAttribute(Text = "Крышка", Category = " 8. Секция угловая вертикальная внутренняя на 0-90 градусов")]
        [PropertyOrder(215)]
        public DbScsGcCoverUnit DbVBendInnerCoverAngle0To90 { get; set; }

        [PropertyOrder(216)]
        [PropertyAttribute(Text = "Аксессуары", Category = " 8. Секция угловая вертикальная внутренняя на 0-90 градусов")]
        public List<DbGcMsAcceesoryWrp> DbVBendInnerAngle0To90Acessories
        {
            get
            {
                return _dbVBendInnerAngle0To90Acessories;
            }
            set
            {
                _dbVBendInnerAngle0To90Acessories = value;
            }
        }
        /// <summary>
        /// Reads Configuration.VBendInner0to90. As with the others, nothing is cached, so a change
        /// to that part shows on the next read.
        /// </summary>
        [PropertyOrder(217)]
        [PropertyAttribute(Text = "Материалы", Category = " 8. Секция угловая вертикальная внутренняя на 0-90 градусов")]
        public List<DbUtilityUnit> DbVBendInnerAngle0to90Units
        {
            get
            {
                if (!IsGutterConfig)
                {
                    return emptyList;
                }
                return GetUnits(SystemGutter.Configuration.VBendInner0to90);
            }
        }

        #endregion

        #region Секция 9

        /// <summary>
        /// Sections 9 to 11 mirror sections 6 to 8 for outer vertical bends, each with its own set
        /// of slots.
        /// </summary>
        [PropertyOrder(216)]
        [PropertyAttribute(Text = "Угол", Category = " 9. Секция угловая внешняя на 90 градусов")]
        public DbScsGcFitting DbVBendOuterAngle90 { get; set; }

        [PropertyAttribute(Text = "Крышка", Category = " 9. Секция угловая внешняя на 90 градусов")]
        [PropertyOrder(217)]
        public DbScsGcCoverUnit DbVBendOuterCoverAngle90 { get; set; }

        [PropertyOrder(218)]
        [PropertyAttribute(Text = "Аксессуары", Category = " 9. Секция угловая внешняя на 90 градусов")]
        public List<DbGcMsAcceesoryWrp> DbVBendOuterAngle90Acessories
        {
            get
            {
                return _dbVBendOuterAngle90Acessories;
            }
            set
            {
                _dbVBendOuterAngle90Acessories = value;
            }
        }

        /// <summary>
        /// Materials for the outer 90 degree bend come from Configuration.VBendOuter90.
        /// </summary>
        [PropertyAttribute(Text = "Материалы", Category = " 9. Секция угловая внешняя на 90 градусов")]
        [PropertyOrder(219)]
        public List<DbUtilityUnit> DbVBendOuterAngle90Units
        {
            get
            {
                if (!IsGutterConfig)
                {
                    return emptyList;
                }
                return GetUnits(SystemGutter.Configuration.VBendOuter90);
            }
        }

        #endregion

        #region Секция 10

        /// <summary>
        /// Outer bend at 45 degrees. It has the same slot layout as the outer 90 degree section.
        /// </summary>
        [PropertyAttribute(Text = "Угол", Category = "10. Секция угловая внешняя на 45 градусов")]
        [PropertyOrder(218)]
        public DbScsGcFitting DbVBendOuterAngle45 { get; set; }

        [PropertyOrder(219)]
        [PropertyAttribute(Text = "Крышка", Category = "10. Секция угловая внешняя на 45 градусов")]
        public DbScsGcCoverUnit DbVBendOuterCoverAngle45 { get; set; }

        [PropertyAttribute(Text = "Аксессуары", Category = "10. Секция угловая внешняя на 45 градусов")]
        [PropertyOrder(220)]
        public List<DbGcMsAcceesoryWrp> DbVBendOuterAngle45Acessories
        {
            get
            {
                return _dbVBendOuterAngle45Acessories;
            }
            set
            {
                _dbVBendOuterAngle45Acessories = value;
            }
        }

        /// <summary>
        /// Reads Configuration.VBendOuter45.
        /// </summary>
        [PropertyAttribute(Text = "Материалы", Category = "10. Секция угловая внешняя на 45 градусов")]
        [PropertyOrder(221)]
        public List<DbUtilityUnit> DbVBendOuterAngle45Units
        {
            get
            {
                if (!IsGutterConfig)
                {
                    return emptyList;
                }
                return GetUnits(SystemGutter.Configuration.VBendOuter45);
            }
        }

        #endregion

        #region Секция 11

        /// <summary>
        /// Outer bend for angles in the 0 to 90 degree range.
        /// </summary>
        [PropertyOrder(220)]
        [PropertyAttribute(Text = "Угол", Category = "11. Секция угловая внешняя на 0-90 градусов")]
        public DbScsGcFitting DbVBendOuterAngle0To90 { get; set; }

        [PropertyOrder(221)]
        [PropertyAttribute(Text = "Крышка", Category = "11. Секция угловая внешняя на 0-90 градусов")]
        public DbScsGcCoverUnit DbVBendOuterCoverAngle0To90 { get; set; }

        [PropertyAttribute(Text = "Аксессуары", Category = "11. Секция угловая внешняя на 0-90 градусов")]
        [PropertyOrder(222)]
        public List<DbGcMsAcceesoryWrp> DbVBendOuterAngle0To90Acessories
        {
            get
            {
                return _dbVBendOuterAngle0To90Acessories;
            }
            set
            {
                _dbVBendOuterAngle0To90Acessories = value;
            }
        }

        /// <summary>
        /// Reads Configuration.VBendOuter0to90.
        /// </summary>
        [PropertyOrder(223)]
        [PropertyAttribute(Text = "Материалы", Category = "11. Секция угловая внешняя на 0-90 градусов")]
        public List<DbUtilityUnit> DbVBendOuterAngle0to90Units
        {
            get
            {
                if (!IsGutterConfig)
                {
                    return emptyList;
                }
                return GetUnits(SystemGutter.Configuration.VBendOuter0to90);
            }
        }

        #endregion

        #region Секция 12

        /// <summary>
        /// The universal vertical bend for plus or minus 90 degrees has a fitting, accessories and
        /// materials but no cover property.
        /// </summary>
        [PropertyAttribute(Text = "Угол", Category = "12. Секция угловая вертикальная универсальная +/-90 градусов")]
        [PropertyOrder(222)]
        public DbScsGcFitting DbVBendUniversal { get; set; }

        [PropertyOrder(223)]
        [PropertyAttribute(Text = "Аксессуары", Category = "12. Секция угловая вертикальная универсальная +/-90 градусов")]
        public List<DbGcMsAcceesoryWrp> DbVBendUniversalAcessories
        {
            get
            {
                return _dbVBendUniversalAcessories;
            }
            set
            {
                _dbVBendUniversalAcessories = value;
            }
        }

        /// <summary>
        /// Materials come from Configuration.VBendUniversal.
        /// </summary>
        [PropertyAttribute(Text = "Материалы", Category = "12. Секция угловая вертикальная универсальная +/-90 градусов")]
        [PropertyOrder(224)]
        public List<DbUtilityUnit> DbVBendUniversalUnits
        {
            get
            {
                if (!IsGutterConfig)
                {
                    return emptyList;
                }
                return GetUnits(SystemGutter.Configuration.VBendUniversal);
            }
        }

        #endregion

        #region Секция 13

        /// <summary>
        /// A T junction with a width change holds a list of fittings instead of one fitting. The
        /// list has no setter and is the readonly field itself, so callers fill or clear it in
        /// place.
        /// </summary>
        [PropertyOrder(223)]
        [PropertyAttribute(Text = "Лотки", Category = "13. Секция Т-образная горизонтальная со сменой ширины лотка")]
        public List<DbScsGcFitting> DbTriplesU
        {
            get
            {
                return _dbTriplesU;
            }
        }

        /// <summary>
        /// Covers for the width-changing T junctions, held as a fixed list that is changed in place
        /// like the fitting list above.
        /// </summary>
        [PropertyOrder(224)]
        [PropertyAttribute(Text = "Крышки", Category = "13. Секция Т-образная горизонтальная со сменой ширины лотка")]
        public List<DbScsGcCoverUnit> DbTripleUCovers
        {
            get
            {
                return _dbTripleUCovers;
            }
        }

        /// <summary>
        /// Unlike the fitting and cover lists of this section, the accessory list can be replaced
        /// through its setter.
        /// </summary>
        [PropertyOrder(225)]
        [PropertyAttribute(Text = "Аксессуары", Category = "13. Секция Т-образная горизонтальная со сменой ширины лотка")]
        public List<DbGcMsAcceesoryWrp> DbTripleUAcessories
        {
            get
            {
                return _dbTripleUAcessories;
            }
            set
            {
                _dbTripleUAcessories = value;
            }
        }

        /// <summary>
        /// Materials come from Configuration.TripleU. This is one materials list for the whole
        /// section, however many fittings DbTriplesU holds.
        /// </summary>
        [PropertyOrder(226)]
        [PropertyAttribute(Text = "Материалы", Category = "13. Секция Т-образная горизонтальная со сменой ширины лотка")]
        public List<DbUtilityUnit> DbTripleUUnits
        {
            get
            {
                if (!IsGutterConfig)
                {
                    return emptyList;
                }
                return GetUnits(SystemGutter.Configuration.TripleU);
            }
        }

        #endregion

        #region Секция 14

        /// <summary>
        /// A T junction with no width change uses a single fitting and a single cover, as the bend
        /// sections do.
        /// </summary>
        [PropertyOrder(225)]
        [PropertyAttribute(Text = "Лоток", Category = "14. Секция Т-образная горизонтальная без смены ширины лотка")]
        public DbScsGcFitting DbTripleY { get; set; }

        [PropertyAttribute(Text = "Крышка", Category = "14. Секция Т-образная горизонтальная без смены ширины лотка")]
        [PropertyOrder(226)]
        public DbScsGcCoverUnit DbTripleYCover { get; set; }

        [PropertyOrder(227)]
        [PropertyAttribute(Text = "Аксессуары", Category = "14. Секция Т-образная горизонтальная без смены ширины лотка")]
        public List<DbGcMsAcceesoryWrp> DbTripleYAcessories
        {
            get
            {
                return _dbTripleYAcessories;
            }
            set
            {
                _dbTripleYAcessories = value;
            }
        }

        /// <summary>
        /// Reads Configuration.TripleY.
        /// </summary>
        [PropertyOrder(228)]
        [PropertyAttribute(Text = "Материалы", Category = "14. Секция Т-образная горизонтальная без смены ширины лотка")]
        public List<DbUtilityUnit> DbTripleYUnits
        {
            get
            {
                if (!IsGutterConfig)
                {
                    return emptyList;
                }
                return GetUnits(SystemGutter.Configuration.TripleY);
            }
        }
        #endregion

        #region Секция 15

        /// <summary>
        /// The X junction with a width change works like section 13: fixed, in-place lists of
        /// fittings and covers, one per width combination.
        /// </summary>
        [PropertyAttribute(Text = "Лотки", Category = "15. Секция X-образная горизонтальная со сменой ширины лотка")]
        [PropertyOrder(227)]
        public List<DbScsGcFitting> DbCrossesU
        {
            get
            {
                return _dbCrossesU;
            }
        }

        /// <summary>
        /// Covers for the width-changing X junctions. The readonly field is returned directly.
        /// </summary>
        [PropertyAttribute(Text = "Крышки", Category = "15. Секция X-образная горизонтальная со сменой ширины лотка")]
        [PropertyOrder(228)]
        public List<DbScsGcCoverUnit> DbCrossUCovers
        {
            get
            {
                return _dbCrossUCovers;
            }
        }

        [PropertyOrder(229)]
        [PropertyAttribute(Text = "Аксессуары", Category = "15. Секция X-образная горизонтальная со сменой ширины лотка")]
        public List<DbGcMsAcceesoryWrp> DbCrossUAcessories
        {
            get
            {
                return _dbCrossUAcessories;
            }
            set
            {
                _dbCrossUAcessories = value;
            }
        }

        /// <summary>
        /// Materials come from Configuration.CrossU.
        /// </summary>
        [PropertyAttribute(Text = "Материалы", Category = "15. Секция X-образная горизонтальная со сменой ширины лотка")]
        [PropertyOrder(230)]
        public List<DbUtilityUnit> DbCrossUUnits
        {
            get
            {
                if (!IsGutterConfig)
                {
                    return emptyList;
                }
                return GetUnits(SystemGutter.Configuration.CrossU);
            }
        }
        #endregion

        #region Секция 16

        /// <summary>
        /// An X junction with no width change uses one fitting and one cover.
        /// </summary>
        [PropertyOrder(229)]
        [PropertyAttribute(Text = "Лоток", Category = "16. Секция X-образная горизонтальная без смены ширины лотка")]
        public DbScsGcFitting DbCrosseY { get; set; }

        [PropertyAttribute(Text = "Крышка", Category = "16. Секция X-образная горизонтальная без смены ширины лотка")]
        [PropertyOrder(230)]
        public DbScsGcCoverUnit DbCrossYCover { get; set; }

        [PropertyOrder(231)]
        [PropertyAttribute(Text = "Аксессуары", Category = "16. Секция X-образная горизонтальная без смены ширины лотка")]
        public List<DbGcMsAcceesoryWrp> DbCrossYAcessories
        {
            get
            {
                return _dbCrossYAcessories;
            }
            set
            {
                _dbCrossYAcessories = value;
            }
        }

        /// <summary>
        /// Reads Configuration.CrossY.
        /// </summary>
        [PropertyOrder(232)]
        [PropertyAttribute(Text = "Материалы", Category = "16. Секция X-образная горизонтальная без смены ширины лотка")]
        public List<DbUtilityUnit> DbCrossYUnits
        {
            get
            {
                if (!IsGutterConfig)
                {
                    return emptyList;
                }
                return GetUnits(SystemGutter.Configuration.CrossY);
            }
        }
        #endregion

        #region Секция 17

        /// <summary>
        /// Horizontal transition connectors are kept as a fixed list, filled in place like the
        /// width-changing junctions.
        /// </summary>
        [PropertyAttribute(Text = "Соединители", Category = "17. Секция соединительная переходная горизонтальная")]
        [PropertyOrder(231)]
        public List<DbScsGcFitting> DbHPassages
        {
            get
            {
                return _dbHPassages;
            }
        }

        /// <summary>
        /// Covers for the horizontal transitions, held in a readonly field and exposed without a
        /// setter.
        /// </summary>
        [PropertyOrder(232)]
        [PropertyAttribute(Text = "Крышки", Category = "17. Секция соединительная переходная горизонтальная")]
        public List<DbScsGcCoverUnit> DbHPassageCovers
        {
            get
            {
                return _dbHPassageCovers;
            }
        }

        [PropertyAttribute(Text = "Аксессуары", Category = "17. Секция соединительная переходная горизонтальная")]
        [PropertyOrder(233)]
        public List<DbGcMsAcceesoryWrp> DbHPassageAcessories
        {
            get
            {
                return _dbHPassageAcessories;
            }
            set
            {
                _dbHPassageAcessories = value;
            }
        }

        /// <summary>
        /// Materials come from Configuration.HPassage.
        /// </summary>
        [PropertyAttribute(Text = "Материалы", Category = "17. Секция соединительная переходная горизонтальная")]
        [PropertyOrder(234)]
        public List<DbUtilityUnit> DbHPassageUnits
        {
            get
            {
                if (!IsGutterConfig)
                {
                    return emptyList;
                }
                return GetUnits(SystemGutter.Configuration.HPassage);
            }
        }

        #endregion

        #region Секция 18

        /// <summary>
        /// Vertical transition connectors, handled the same way as the horizontal ones.
        /// </summary>
        [PropertyOrder(233)]
        [PropertyAttribute(Text = "Соединители", Category = "18. Секция соединительная переходная вертикальная")]
        public List<DbScsGcFitting> DbVPassages
        {
            get
            {
                return _dbVPassages;
            }
        }

        /// <summary>
        /// Covers for the vertical transitions, again a fixed list changed in place.
        /// </summary>
        [PropertyAttribute(Text = "Крышки", Category = "18. Секция соединительная переходная вертикальная")]
        [PropertyOrder(234)]
        public List<DbScsGcCoverUnit> DbVPassageCovers
        {
            get
            {
                return _dbVPassageCovers;
            }
        }

        [PropertyOrder(235)]
        [PropertyAttribute(Text = "Аксессуары", Category = "18. Секция соединительная переходная вертикальная")]
        public List<DbGcMsAcceesoryWrp> DbVPassageAcessories
        {
            get
            {
                return _dbVPassageAcessories;
            }
            set
            {
                _dbVPassageAcessories = value;
            }
        }

        /// <summary>
        /// Reads Configuration.VPassage.
        /// </summary>
        [PropertyAttribute(Text = "Материалы", Category = "18. Секция соединительная переходная вертикальная")]
        [PropertyOrder(236)]
        public List<DbUtilityUnit> DbVPassageUnits
        {
            get
            {
                if (!IsGutterConfig)
                {
                    return emptyList;
                }
                return GetUnits(SystemGutter.Configuration.VPassage);
            }
        }

        #endregion

        #region Секция 19

        /// <summary>
        /// The butt joint connector section has a single fitting, accessories and materials, with
        /// no cover.
        /// </summary>
        [PropertyAttribute(Text = "Соединитель на стык", Category = "19. Соединитель на стык")]
        [PropertyOrder(235)]
        public DbScsGcFitting DbJoint { get; set; }

        [PropertyOrder(236)]
        [PropertyAttribute(Text = "Аксессуары", Category = "19. Соединитель на стык")]
        public List<DbGcMsAcceesoryWrp> DbJointAcessories
        {
            get
            {
                return _dbJointAcessories;
            }
            set
            {
                _dbJointAcessories = value;
            }
        }

        /// <summary>
        /// Materials come from Configuration.Joint.
        /// </summary>
        [PropertyAttribute(Text = "Материалы", Category = "19. Соединитель на стык")]
        [PropertyOrder(237)]
        public List<DbUtilityUnit> DbJointUnits
        {
            get
            {
                if (!IsGutterConfig)
                {
                    return emptyList;
                }
                return GetUnits(SystemGutter.Configuration.Joint);
            }
        }

        #endregion

        #region Секция 20

        /// <summary>
        /// The end cap section has a single fitting and materials but no cover.
        /// </summary>
        [PropertyAttribute(Text = "Заглушка", Category = "20. Торцевая заглушка")]
        [PropertyOrder(236)]
        public DbScsGcFitting DbCork { get; set; }

        /// <summary>
        /// Reads Configuration.Cork, using the same configured check and null-part fallback as
        /// every other materials getter.
        /// </summary>
        [PropertyAttribute(Text = "Материалы", Category = "20. Торцевая заглушка")]
        [PropertyOrder(237)]
        public List<DbUtilityUnit> DbCorkUnits
        {
            get
            {
                if (!IsGutterConfig)
                {
                    return emptyList;
                }
                return GetUnits(SystemGutter.Configuration.Cork);
            }
        }

        /// <summary>
        /// This accessory list is an auto-property with no backing field or initializer, so it is
        /// null until a caller assigns a list. Callers must assign it before they add items, unlike
        /// the other accessory lists, which start empty.
        /// </summary>
        [PropertyAttribute(Text = "Аксессуары", Category = "20. Торцевая заглушка")]
        [PropertyOrder(238)]
        public List<DbGcMsAcceesoryWrp> DbCorkAcessories { get; set; }

        #endregion

        #endregion

    }
}

/*
 * Drawing element for a wire that appears in the cable specification, linked by DbId to an ElWire
 * record. Quantities flow from SpecCount, stored in metres, through SpecCountByUserSelect, which
 * can round up to whole coils. The safety margin and the measure unit are static, so one setting
 * applies to every wire at once. The element has no child report objects, and its diameter reads
 * and writes the linked record directly.
 */
using System;
using System.ComponentModel;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.Data;
using Galmeria.Data.UI;
using Galmeria.Electrica;
using Galmeria.ObjectLib.WireCommon;
using Galmeria.Reflection;
using Galmeria.SCS.DbObjects;

namespace Galmeria.SCS
{
    [Serializable]
    [SpecTable(Text = "Кабели", Category = "Кабели и провода")]
    [UgoType(2003, Text = "Провод", Version = version, IsDo = true)]
    public class ScsCord : AcadData, ICord, IDbSpecificationObject, IDbIdProvider, ISpecEquipCountProvider
    {
        #region version

        public const int version = 7;

        #endregion

        /// <summary>
        /// Value of -1 means the wire has no database link yet; GetDbId hands this value to the
        /// base class.
        /// </summary>
        private int _DbId = -1;
        private bool _IsSpec = true;
        /// <summary>
        /// Length in metres; starts at 1.
        /// </summary>
        private double _specCount = 1;

        #region Db

        /// <summary>
        /// Ссылка на привязку к оборудованию в базе
        /// </summary>
        [SpecField(Text = "Привязка к БД")]
        public ElWire Db
        {
            get { return DbRef as ElWire; }
        }

        /// <summary>
        /// Uses ElWire's shared empty object as the fallback reference.
        /// </summary>
        protected override IDbObject EmptyDbRef()
        {
            return ElWire.EmptyObjRef;
        }

        protected override string ContentNameDefault
        {
            get { return "Провод"; }
        }

        [TypeConverter(typeof(DbIdConverter))]
        [Property(Text = "Привязка к БД", Category = "1. Характеристики",
                EditorType = typeof(DbIdEditor<DbIdEditorButtonHandler>))]
        [PropPageButton(Text = "Привязка к БД", Icon = Data.Images.dbs, HandlerType = typeof(DbIdEditorButtonHandler))]
        [UgoProperty]
        public int DbId
        {
            get { return _DbId; }
            set { _DbId = value; }
        }

        protected override int GetDbId()
        {
            return DbId;
        }

        /// <summary>
        /// Taken from the runtime type of the empty reference, so it follows whatever class
        /// ElWire.EmptyObjRef holds.
        /// </summary>
        public Type DbIdType
        {
            get
            {
                return EmptyDbRef().GetType();
            }
        }

        [Property(Text = "Выводить в спецификацию", Category = "1. Характеристики")]
        [UgoProperty]
        public bool IsSpec
        {
            get { return _IsSpec; }
            set { _IsSpec = value; }
        }

        /// <summary>
        /// Returns a new empty list on each call, so GetRecursiveObjects finds no children below a
        /// wire.
        /// </summary>
        public virtual System.Collections.Generic.List<IDbSpecificationObject> ChildReportObjects
        {
            get
            {
                System.Collections.Generic.List<IDbSpecificationObject> retList = 
                    new System.Collections.Generic.List<IDbSpecificationObject>();

                return retList;
            }
        }

        [SpecField(Text = "Количество, м")]
        public double SpecCount
        {
            get { return _specCount; }
            set { _specCount = value; }
        }

        string ISpecEquipCountProvider.CountType
        {
            get { return "м."; }
        }

        #endregion Db

        /// <summary>
        /// Shows the linked record's name and reads through Db, so it needs a linked record.
        /// </summary>
        public override string ToString()
        {
            return Db.DbName;
        }

        #region ICord Members

        /// <summary>
        /// Reads and writes the linked record; changing it changes the database object, not this
        /// element.
        /// </summary>
        double ICord.Diameter
        {
            get { return Db.Diameter; }
            set { Db.Diameter = value; }
        }

        /// <summary>
        /// Static, so one margin applies to every wire; stored in percent.
        /// </summary>
        private static double _safeCoefStatic = 0; //in percents

        public static double SafeCoefStatic
        {
            get { return _safeCoefStatic; }
            set { _safeCoefStatic = value; }
        }

        /// <summary>
        /// Коэфициент запаса 1.1-1.25
        /// </summary>
        [SpecField(Text = "Коэфициент запаса, %")]
        public double SafeCoef
        {
            // Turns the percent into a factor: a stored value of 10 gives 1 + 10 / 100 = 1.1.
            get { return 1 + SafeCoefStatic / 100; }
            // Writes the value as given into the static percent field, so it changes the margin
            // for all wires.
            set { SafeCoefStatic = value; }
        }

        /// <summary>
        /// Static, so switching between metres and coils affects every wire's SpecCountByUserSelect
        /// at once.
        /// </summary>
        private static CableMeasureUnit _measureUnit = CableMeasureUnit.METRE;

        public static CableMeasureUnit MeasureUnit
        {
            get { return _measureUnit; }
            set { _measureUnit = value; }
        }

        /// <summary>
        /// In METRE mode returns SpecCount unchanged; in COIL mode rounds it up to whole coils and
        /// returns the length of those coils.
        /// </summary>
        [SpecField(Text = "Количество (By user select)")]
        public double SpecCountByUserSelect
        {
            get
            {
                switch (MeasureUnit)
                {
                    case CableMeasureUnit.METRE:
                        return SpecCount;

                    case CableMeasureUnit.COIL:
                        // Keeps the plain length when the coil size is not positive, which also
                        // avoids dividing by zero.
                        if (Db.CountPerBox <= 0)
                        {
                            return SpecCount;
                        }
                        // Example: 120 m with 50 m coils gives Ceiling(2.4) = 3 coils, so 150 m is
                        // returned.
                        double res = Math.Ceiling(SpecCount / Db.CountPerBox);
                        return res * Db.CountPerBox;

                    default:
                        // Any other MeasureUnit value throws here, so new units must be added to
                        // this switch.
                        throw new ArgumentOutOfRangeException();
                }



            }
        }

        /// <summary>
        /// Always "м", even in COIL mode, because the coil count is turned back into metres.
        /// </summary>
        [SpecField(Text = "Единица измерения (By user select)")]
        public string SpecCountMeasure
        {
            get
            {
                return "м";
            }
        }

        #endregion

    }
}

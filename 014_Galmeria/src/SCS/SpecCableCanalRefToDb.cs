/*
 * Builds a specification row for a cable canal that is linked to a database record. It exposes the
 * linked record, a database id that the base class reads through GetDbId, a length, and a purchase
 * quantity derived from that length. The safety coefficient and the measure unit are static, so
 * setting either one changes them for every instance. The purchase quantity reads the shared unit
 * together with the record's segment and box lengths.
 */
using System;
using System.Collections.Generic;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.Kit;
using Galmeria.SCS.DbObjects;
using Galmeria.Utils;

namespace Galmeria.SCS
{
    [SpecTable(Text = "Короба", Category = @"Оборудование системы кабельных каналов\Короба")]
    public sealed class SpecCableCanalRefToDb : RefToDbObject, IDbSpecificationObject, Data.IDbIdProvider
    {
        protected override Data.IDbObject EmptyDbRef()
        {
            return DbScsCabelCanal.EmptyObjRef;
        }        

        [SpecField(Text = "Привязка к БД")]
        public DbScsCabelCanal Db
        {
            get
            {
                // The "as" cast yields null when the reference holds some other object type.
                return DbRef as DbScsCabelCanal;
            }
        }

        #region IDbSpecificationObject Members

        public bool IsSpec
        {
            get
            {
                return true;
            }
            set
            {
            }
        }

        /// <summary>
        /// Stays -1 until a caller assigns an id.
        /// </summary>
        private int _dbId = -1;

        public int DbId
        {
            get
            {
                return _dbId;
            }
            set
            {
                _dbId = value;
            }
        }

        protected override int GetDbId()
        {
            return DbId;
        }

        public List<IDbSpecificationObject> ChildReportObjects
        {
            // A new empty list is built on each read, so this row never reports children.
            get { return new List<IDbSpecificationObject>(); }
        }

        #endregion

        [SpecField(Text = "Длина, м")]
        public double SpecCount
        {
            get { return _specCount; }
            set { _specCount = value; }
        }

        private double _specCount = 1;

        private static double _safeCoef = 1;

        public static void SetSafeCoef(double coef)
        {
            if (coef < 0)
            {
                _safeCoef = 1f;
            }
            else
            {
                // Turns a percentage into a multiplier: 15 gives 1.15. A negative input resets it
                // to 1. The SafeCoef setter below stores its value unchanged.
                _safeCoef = 1 + (coef / 100);
            }
        }

        [SpecField(Text = "Коэффициент запаса")]
        public double SafeCoef
        {
            get { return _safeCoef; }
            set { _safeCoef = value; }
        }

        private static CanalMeasureUnit _measureUnit = CanalMeasureUnit.METRE;

        public static CanalMeasureUnit CableMeasureUnit
        {
            get { return _measureUnit; }
            set { _measureUnit = value; }
        }

        [SpecField(Text = "Количество (By user select)")]
        public double SpecCountByUserSelect
        {
            get
            {
                switch (CableMeasureUnit)
                {
                    case CanalMeasureUnit.METRE:
                        return SpecCount;

                    case CanalMeasureUnit.PIECE:
                        if (Db.SegLength <= 0) return SpecCount;
                        // Rounds up to whole segments: with SpecCount 7.5 and SegLength 2,
                        // ceil(3.75) gives 4 pieces, so 8 is returned.
                        double pieceToBuy = Math.Ceiling(SpecCount / Db.SegLength);
                        return pieceToBuy * Db.SegLength;

                    case CanalMeasureUnit.BOX:
                        if (Db.SegLength <= 0) return SpecCount;
                        if (Db.CountPerBox <= 0) return SpecCount;
                        // Rounds up to whole boxes: with 7.5 and LengthInBox 10, one box gives 10.
                        double boxToBuy = Math.Ceiling(SpecCount / Db.LengthInBox);
                        return boxToBuy * Db.LengthInBox;

                    default:
                        // Reached only for a unit value outside the three handled cases.
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        [SpecField(Text = "Единица измерения (By user select)")]
        public string SpecCountMeasureUnit
        {
            get
            {
                // Every branch above returns a length, so the unit text stays metres in all modes.
                return "м";
            }
        }
    }
}

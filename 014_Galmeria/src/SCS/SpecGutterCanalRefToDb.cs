/*
 * Specification row for a cable tray that refers to a DbScsGutterCanal catalog entry and carries a
 * laid length in SpecCount. The safety coefficient and the measurement unit are static, so they
 * are shared by every row. SpecCountByUserSelect uses the unit to round the length up to whole
 * segments or boxes from the catalog data. When there is no reference, the empty object falls back
 * to the static reference held by DbScsGutterCanal.
 */
using System;
using System.Collections.Generic;
using Galmeria.CAE;
using Galmeria.Data;
using Galmeria.Acad;
using Galmeria.SCS.DbObjects;

namespace Galmeria.SCS
{
    /// <summary>
    /// Спецификационный объект, представляет полку лотка.
    /// </summary>
    [SpecTable(Text = "Лотки", Category = @"Оборудование системы кабельных каналов\Лотки")]
    public class SpecGutterCanalRefToDb : RefToDbObject, IDbSpecificationObject, IDbIdProvider
    {
        #region Fields

        /// <summary>
        /// -1 until a real id is assigned; GetDbId returns this field.
        /// </summary>
        private int _dbId = -1;
        /// <summary>
        /// Length in metres per the SpecField text; the default is one metre.
        /// </summary>
        private double _specCount = 1.0;
        /// <summary>
        /// Static, so the instance SafeCoef setter also writes it, and a value set on one row
        /// applies to all rows.
        /// </summary>
        private static double _safeCoef = 1.0;
        private static CanalMeasureUnit _measureUnit = CanalMeasureUnit.METRE;

        #endregion Fields

        #region Methods

        #region Interface IDbIdProvider

        public int DbId
        {
            get { return _dbId; }
            set { _dbId = value; }
        }

        /// <summary>
        /// Возвращает идентификатор объекта.
        /// </summary>
        protected override int GetDbId()
        {
            return _dbId;
        }

        #endregion Interface IDbIdProvider
        protected override IDbObject EmptyDbRef()
        {
            return DbScsGutterCanal.EmptyObjRef;
        }

        /// <summary>
        /// Установить коэффициент запаса
        /// </summary>
        public static void SetSafeCoef(double coef)
        {
            // Input is a percentage. Example: 15 gives 1.15 and 0 gives 1.0. Any negative input
            // resets the coefficient to 1.0.
            if (coef < 0)
            {
                _safeCoef = 1.0;
                return;
            }
            _safeCoef = 1 + coef / 100;
        }

        #endregion Methods

        #region Properties

        /// <summary>
        /// Дочерние объекты для отчтов
        /// </summary>
        public List<IDbSpecificationObject> ChildReportObjects
        {
            get
            {
                // A new empty list on each call: a tray row has no child report objects.
                return new List<IDbSpecificationObject>();
            }
        }

        /// <summary>
        /// Привязка этого объекта к базе данных.
        /// </summary>
        [SpecField(Text = "Привязка к БД")]
        public DbScsGutterCanal Db
        {
            // Null if DbRef is not a DbScsGutterCanal. The PIECE and BOX branches below
            // dereference it without a check.
            get { return DbRef as DbScsGutterCanal; }
        }

        /// <summary>
        /// Всегда выводится в спецификацию.
        /// </summary>
        public bool IsSpec
        {
            get { return true; }
            // The setter is ignored, so IsSpec always stays true.
            set { }
        }

        /// <summary>
        /// Количество для спецификации.
        /// </summary>
        [SpecField(Text = "Длина, м")]
        public double SpecCount
        {
            get { return _specCount; }
            set { _specCount = value; }
        }

        /// <summary>
        /// Коэффициент запаса.
        /// </summary>
        [SpecField(Text = "Коэффициент запаса")]
        public double SafeCoef
        {
            get { return _safeCoef; }
            set { _safeCoef = value; }
        }

        public static CanalMeasureUnit GutterMeasureUnit
        {
            get { return _measureUnit; }
            set { _measureUnit = value; }
        }


        /// <summary>
        /// Значение количества для спецификации. Рассчитанное значение в соответствии с необходимостью округления
        /// </summary>
        [SpecField(Text = "Количество (By user select)")]
        public double SpecCountByUserSelect
        {
            get
            {
                switch (GutterMeasureUnit)
                {
                    case CanalMeasureUnit.METRE:
                        return SpecCount;
                    case CanalMeasureUnit.PIECE:
                        // Guards against dividing by a zero or negative segment length by
                        // returning the raw length.
                        if (this.Db.SegLength <= 0)
                        {
                            return this.SpecCount;
                        }

                        // Example: SpecCount 7.5 with SegLength 3 gives ceil(2.5) = 3 segments, so
                        // 9 is returned. The result is still a length, not a count.
                        double pieceCount = Math.Ceiling(this.SpecCount / this.Db.SegLength);
                        return pieceCount * this.Db.SegLength;
                    case CanalMeasureUnit.BOX:
                        if (this.Db.SegLength <= 0)
                        {
                            return this.SpecCount;
                        }
                        // Without a positive segment length and a positive CountPerBox, the raw
                        // length is returned unrounded.
                        if (this.Db.CountPerBox <= 0)
                        {
                            return this.SpecCount;
                        }

                        // Example: SpecCount 20 with LengthInBox 12 gives ceil(1.67) = 2 boxes, so
                        // 24 is returned.
                        double boxCount = Math.Ceiling(this.SpecCount / this.Db.LengthInBox);
                        return boxCount * this.Db.LengthInBox;
                    default:
                        // Any unit value outside the three cases throws.
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Значение единиц измерения для спецификации
        /// </summary>
        [SpecField(Text = "Единица измерения (By user select)")]
        public string SpecCountMeasureUnit
        {
            get
            {
                // Always metres, matching SpecCountByUserSelect, which returns a length for every
                // unit.
                return "м";
            }
        }

        #endregion Properties
    }
}

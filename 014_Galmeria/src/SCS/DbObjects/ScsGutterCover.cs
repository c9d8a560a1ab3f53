/*
 * Wraps a gutter cover spec row bound to a DbScsGutterCover record and computes the quantity to
 * order from the measure unit of SpecGutterCanalRefToDb. The length is rounded up to whole covers
 * or whole boxes, and because the result is always a length, its unit string is fixed to metres.
 */
using System;
using Galmeria.CAE;
using Galmeria.Data;

namespace Galmeria.SCS.DbObjects
{
    [SpecTable(Text = "Лотки: Крышки лотков", Category = "Оборудование системы кабельных каналов\\Лотки")]
    public class ScsGutterCover : AcadDbData
    {
        /// <summary>
        /// Привязка к базе данных
        /// </summary>
        [SpecField(Text = "Привязка к БД")]
        public DbScsGutterCover Db { get { return DbRef as DbScsGutterCover; } }

        /// <summary>
        /// Пустое значение объекта базы данных для привязки
        /// </summary>
        /// <returns></returns>
        protected override IDbObject EmptyDbRef()
        {
            return DbScsGutterCover.EmptyObjRef;
        }

        [SpecField(Text = "Количество (By user select)")]
        public double SpecCountByUserSelect
        {
            get
            {
                switch (SpecGutterCanalRefToDb.GutterMeasureUnit)
                {
                    case CanalMeasureUnit.METRE:
                        return SpecCount;
                    case CanalMeasureUnit.PIECE:
                        // A non-positive cover length returns the raw length instead of dividing
                        // by it. Otherwise the length is rounded up to whole covers: 7.5 with
                        // covers of 3 gives ceil(2.5) = 3 pieces, so 9.
                        if (Db.CoverLength <= 0)
                        {
                            return SpecCount;
                        }
                        else
                        {
                            double numberItem = Math.Ceiling(SpecCount / Db.CoverLength);
                            return numberItem * Db.CoverLength;
                        }
                    case CanalMeasureUnit.BOX:
                        if (Db.CoverLength <= 0) return SpecCount;
                        if (Db.CountPerBox <= 0) return SpecCount;
                        // Rounds up to whole boxes by LengthInBox: 10 with 6 per box gives
                        // ceil(1.67) = 2 boxes, so 12.
                        double numberBox = Math.Ceiling(SpecCount / Db.LengthInBox);
                        return numberBox * Db.LengthInBox;
                    default:
                        // Any measure unit not listed above raises an exception rather than
                        // returning a quantity.
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        [SpecField(Text = "Единица измерения (By user select)")]
        public string SpecCountMeasureUnit
        {
            get
            {
                return "м";
            }
        }

        public override string ToString()
        {
            return String.Format("{0} [{1}шт.]", Db.DbName, SpecCount);
        }
    }
}

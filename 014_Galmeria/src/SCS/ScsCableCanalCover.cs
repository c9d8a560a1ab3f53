/*
 * Placed cover in the specification. It reaches its catalogue record through DbRef and reports its
 * quantity in metres. Depending on the static canal measure unit, the quantity is left exact,
 * rounded up to whole covers, or rounded up to whole boxes, using the record's CoverLength and
 * LengthInBox.
 */
using System;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.Data;
using System.ComponentModel;
using Galmeria.Platform;
using Galmeria.Utils;

namespace Galmeria.SCS
{
    [SpecTable(Text = "Короба: Крышки коробов",
        Category = "Оборудование системы кабельных каналов\\Короба")]
    public class ScsCableCanalCover : AcadDbData
    {
        [SpecField(Text = "Привязка к БД")]
        public DbCableCanalCover Db
        {
            get { return DbRef as DbCableCanalCover; }
        }

        protected override IDbObject EmptyDbRef()
        {
            return DbCableCanalCover.EmptyObjRef;
        }

        [SpecField(Text = "Количество (By user select)")]
        public double SpecCountByUserSelect
        {
            get
            {
                // Rounds SpecCount up to whole units and converts back to metres. PIECE with 7.3 m
                // and 2 m covers gives ceil(3.65)=4, so 8 m. BOX with 20 m per box and 45 m gives
                // ceil(2.25)=3, so 60 m. METRE returns SpecCount unchanged.
                switch (SpecCableCanalRefToDb.CableMeasureUnit)
                {
                    case CanalMeasureUnit.METRE:
                        return SpecCount;
                    case CanalMeasureUnit.PIECE:
                        if (Db.CoverLength <= 0)
                            return SpecCount;

                        var qty1 = Math.Ceiling(SpecCount / Db.CoverLength);
                        return qty1 * Db.CoverLength;
                    case CanalMeasureUnit.BOX:
                        if (Db.CoverLength <= 0)
                            return SpecCount;
                        if (Db.CountPerBox <= 0)
                            return SpecCount;
                        var qty = Math.Ceiling(SpecCount / Db.LengthInBox);
                        return qty * Db.LengthInBox;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        [SpecField(Text = "Единица измерения (By user select)")]
        public string SpecCountMeasureUnit
        {
            get
            {
                // Always metres, because every branch of SpecCountByUserSelect returns a length in
                // metres.
                return "м";
            }
        }

        public override string ToString()
        {
            return string.Format("{0} [{1}шт.]", Db.DbName, SpecCount);
        }
    }
}

/*
 * A specification row for tray partitions. It resolves its catalogue entry through DbRef and
 * reports the quantity rounded to the measure unit chosen in SpecGutterCanalRefToDb, always
 * labelled in metres.
 */
using Galmeria.CAE;
using Galmeria.Data;
using Galmeria.Studio.UI;
using System;

namespace Galmeria.SCS.DbObjects
{
    [SpecTable(Text = "Лотки: Перегородки лотков", Category = @"Оборудование системы кабельных каналов\Лотки")]
    public class ScsGutterPartition : AcadDbData
    {
        [SpecField(Text = "Привязка к БД")]
        public DbScsGutterPartition Db
        {
            // The as cast yields null when DbRef is not a DbScsGutterPartition.
            get { return DbRef as DbScsGutterPartition; }
        }

        protected override IDbObject EmptyDbRef()
        {
            return DbScsGutterPartition.EmptyObjRef;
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
                        if (Db.PartitionLength <= 0) return SpecCount;
                        // Rounds up to whole partitions: 5 m with 2 m partitions gives
                        // ceiling(2.5) = 3 pieces, so 6 m.
                        var pieces = Math.Ceiling(SpecCount / Db.PartitionLength);
                        return pieces * (Db.PartitionLength);
                    case CanalMeasureUnit.BOX:
                        if (Db.PartitionLength <= 0) return SpecCount;
                        if (Db.CountPerBox <= 0) return SpecCount;

                        // Rounds up to whole boxes using LengthInBox: 25 m with 10 m per box gives
                        // 3 boxes, so 30 m.
                        var boxes = Math.Ceiling(SpecCount / Db.LengthInBox);
                        return boxes * Db.LengthInBox;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        [SpecField(Text = "Единица измерения (By user select)")]
        public string SpecCountMeasureUnit
        {
            get { return "м"; }
        }

        public override string ToString()
        {
            // Formats the row as the entry name followed by SpecCount and шт. in brackets.
            return string.Format("{0} [{1}шт.]", Db.DbName, SpecCount);
        }

    }
}

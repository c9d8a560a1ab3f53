/*
 * Defines a drawing element linked to a DbScsGutterBolting record through DbRef, with EmptyObjRef
 * as its empty reference.
 */
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.Reflection;
using Galmeria.SCS.DbObjects;

namespace Galmeria.SCS
{
    [UgoType(2064, Version = version, Text = "Крепление лотков", IsDo = true)]
    [SpecTable(Category = @"Оборудование системы кабельных каналов\Лотки", Text = "Лотки: Крепление лотков")]
    public class ScsGutterBolting : AcadDbData
    {
        [SpecField(Text = "Привязка к БД")]
        public DbScsGutterBolting Db { get { return DbRef as DbScsGutterBolting; } }

        public const int version = 2;

        protected override Data.IDbObject EmptyDbRef()
        {
            return DbScsGutterBolting.EmptyObjRef;
        }

        override public string ToString()
        {
            // Formats the database name and SpecCount; Db is null when DbRef is not a
            // DbScsGutterBolting.
            return string.Format("{0} [{1}шт.]", Db.DbName, SpecCount);
        }
    }
}

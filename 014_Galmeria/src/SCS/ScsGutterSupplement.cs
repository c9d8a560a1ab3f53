/*
 * Specification data for a gutter supplement linked to a database record, counted in metres in the
 * specification.
 */
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.Data;
using Galmeria.SCS.DbObjects;

namespace Galmeria.SCS
{
    public class ScsGutterSupplement : AcadDbData, ISpecEquipCountProvider
    {
        [SpecField(Text = "Привязка к БД")]
        public DbScsGutterSupplement Db
        {
            // Null when DbRef holds some other type, because of the as cast.
            get { return DbRef as DbScsGutterSupplement; }
        }

        protected override IDbObject EmptyDbRef()
        {
            return DbScsGutterSupplement.EmptyObjRef;
        }

        string ISpecEquipCountProvider.CountType
        {
            get { return "м."; }
        }
    }
}

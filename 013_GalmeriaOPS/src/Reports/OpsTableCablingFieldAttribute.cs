/*
 * Declares an empty marker attribute, derived from ItemAttribute, for fields of the OPS cable
 * table report.
 */
using Galmeria.CAE;
using Galmeria.Data;
using Galmeria.Common;
using Galmeria.Reflection;
using Galmeria.OPS.DbObjects;
using Galmeria.SCS;
using Galmeria.OPS;
using Galmeria.Acad;

namespace Galmeria.OPS.Reports
{
    /// <summary>
    /// Атрибут поля таблицы кабелей ОПС
    /// </summary>
    public class OpsTableCablingFieldAttribute : ItemAttribute
    {
        public OpsTableCablingFieldAttribute()
        {
        }
    }
}

/*
 * Links a cabinet accessory drawing object to its DbScsShellUtility record and exposes that record
 * for specification tables.
 */
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.Data;
using Galmeria.SCS.DbObjects;

namespace Galmeria.SCS.Utility
{
  [SpecTable(Text = "Комплектующие шкафа", Category = "Оборудование распределительного узла")]
  [UgoType(2065, Text="Комплектующие шкафа", Version=version, IsDo=true)]
  public class ScsShellUtility : AcadDbData
  {    
    public const int version = 2;

    [SpecField(Text = "Привязка к БД")]
    public DbScsShellUtility Db
    {
      // Null when DbRef is not a DbScsShellUtility.
      get { return DbRef as DbScsShellUtility; }
    }

    /// <summary>
    /// Supplies the shared empty record used as the default reference.
    /// </summary>
    protected override IDbObject EmptyDbRef()
    {
      return DbScsShellUtility.EmptyObjRef;
    }
  }
}

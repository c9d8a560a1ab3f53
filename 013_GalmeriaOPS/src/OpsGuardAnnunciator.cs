/*
 * Guard annunciator registered as a UGO type. It binds to the DbOpsGuardAnnunciator record, draws
 * its image from that record's annunciator type, and always uses a fixed layer name. The reserve
 * coefficient is static, shared by every instance.
 */
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.OPS.DbObjects;
using Galmeria.Data;


namespace Galmeria.OPS
{
  [SpecTable(Text = "Извещатель охранный", Category = "Извещатели"), UgoType(5015, Text="Извещатель охранный",Version=version)]
  public class OpsGuardAnnunciator : OpsAnnunciator
  {
    public new const int version = 19;

    [SpecField(Text = "Привязка к БД")]
    public new DbOpsGuardAnnunciator Db
    {
      get { return DbRef as DbOpsGuardAnnunciator; }
    }

    protected override IDbObject EmptyDbRef()
    {
      return DbOpsGuardAnnunciator.EmptyObjRef;
    }

    /// <summary>
    /// Image
    /// </summary>
    public override System.Enum Image
    {
      // Reads the record through the narrowed Db; a null record here would throw.
      get { return Db.AnnunciatorType; }
    }

    protected override void SetDefaultObjectLayer()
    {
      // A literal layer name is used instead of the type name, so subclasses such as the receiver
      // share this layer setting.
      AcadSystemLayer ov = CaeModule.SettingsService.LayerSettings.GetLayer("OpsGuardAnnunciator");
      if (ov == null)
      {
        return; 
      }
      ToolwareModule.LayerService.SetObjectLayer(this, ov);
    }


    /// <summary>
    /// One value for all instances; setting Zip on any instance changes it for every guard
    /// annunciator.
    /// </summary>
    static double _zipStatic;
    public static double ZipStatic { get { return _zipStatic; } set { _zipStatic = value; } }

    [SpecField(Text="Коэфициент запаса, %")]
    public double Zip
    {
      // The setter takes a percentage while the getter returns a multiplier: setting 10 makes Zip
      // read 1.1.
      get { return 1.0+ZipStatic / 100.0; }
      set { ZipStatic = value; }
    }

    #region IPortDictate members
    public override string Category
    {
      get { return "Охранные извещатели"; }
    }
    #endregion
  }
}

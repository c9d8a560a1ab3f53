/*
 * Defines the mounting-cabinet record that maps to ScsShellDistr and adds a height in rack units.
 * A single empty-object reference is kept in a static field, so it is shared by every instance and
 * set through SetEmptyObject.
 */
using Galmeria.Data;
using Galmeria.Reflection;
using Galmeria.Studio;

namespace Galmeria.SCS.DbObjects
{
  [DataType(Name = "Монтажный шкаф",
    Text = "Монтажные шкафы",
    Category = "Устройства\\Монтажные шкафы и панели",
    Application = new[] { ApplicationTypeEnum.SCS })]
  public class DbScsShellDistr : DbScsShell
  {
    private static Data.IDbObject _dbEmptyRef;
    private int _dbCellCount;

    public override System.Type ObjectType()
    {
      return typeof(ScsShellDistr);
    }

    public override void SetEmptyObject(Data.IDbObject emptyObject)
    {
      // Overwrites the shared static reference; the last call wins for all instances.
      _dbEmptyRef = emptyObject;
    }

    public static Data.IDbObject EmptyObjRef
    {
      get { return _dbEmptyRef; }
    }

    [PropertyOrder(210)]
    [DataFieldPrimitive(Text = "Высота (Units)", Category = "2. Технические данные")]
    public int DbCellCount
    {
      get { return _dbCellCount; }
      set
      {
        _dbCellCount = value;
      }
    }
  }
}

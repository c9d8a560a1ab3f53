using Galmeria.Data;
using Galmeria.Reflection;

namespace Galmeria.OPS.DbObjects
{
    /// <summary>
    /// Catalogue of the interface types of the connections (DbOpsLink.InterfaceType): the bus or line
    /// standard a connection type speaks, shown by its name.
    /// </summary>
    [DataType(Name = "DbOpsInterfaceType", Text = "Типы интерфейсов", Category = "Типы")]
    public class DbOpsInterfaceType : IDbIdProvider, INotSpecExtraEquipment
    {
        private string _dbName;

        [DataFieldPrimitive(Name = "DbName", Text = "Имя", Main = true)]
        [PropertyOrder(101)]
        public string DbName
        {
            get { return _dbName; }
            set { _dbName = value; }
        }

        public int DbId { get; set; }

        public override string ToString()
        {
            return DbName;
        }
    }
}

using System.Reflection;
using Galmeria.Data;
using Galmeria.Studio.Attributes;

namespace Galmeria.SCS
{
    /// <summary>
    /// An SCS database: a database of this assembly's cabling catalogue, a Studio document of the databases' category.
    /// </summary>
    [Document("База данных кабельных систем", "Базы данных", FileExt = new[] { "sdf" }, Creator = typeof(DbCreator<ScsDataBase>), Serializer = typeof(DbSerializer<ScsDataBase>))]
    public class ScsDataBase : DataBaseDocument
    {
        protected override Assembly DataBaseAssembly
        {
            get { return typeof(ScsDataBase).Assembly; }
        }
    }
}

using System.Reflection;
using Galmeria.Data;
using Galmeria.Studio.Attributes;

namespace Galmeria.OPS
{
	/// <summary>
	/// A project's OPS database: a database of this assembly's OPS tables, a Studio document of the databases' category.
	/// </summary>
	[Document("База данных ОПС", "Базы данных", FileExt = new[] { "sdf" }, Creator = typeof(DbCreator<OpsDataBase>), Serializer = typeof(DbSerializer<OpsDataBase>))]
	public class OpsDataBase : DataBaseDocument
	{
		protected override Assembly DataBaseAssembly
		{
			get { return typeof(OpsDataBase).Assembly; }
		}
	}
}

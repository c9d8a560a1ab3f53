using System.Reflection;
using Galmeria.Data;

namespace Galmeria.OPS
{
	/// <summary>
	/// A project's OPS database: a database of this assembly's OPS tables.
	/// </summary>
	public class OpsDataBase : DataBaseDocument
	{
		protected override Assembly DataBaseAssembly
		{
			get { return typeof(OpsDataBase).Assembly; }
		}
	}
}

using Galmeria.Data;
using Galmeria.Studio.Reflection;

namespace Galmeria.OPS.DbObjects
{
	/// <summary>
	/// Каталог приборов приемно-контрольных (ППК).
	/// </summary>
	[ItemSerializable]
	[DataType(Name = "OpsControlDevice", Text = "Приборы приемно-контрольные", Category = DbOpsCategoryList.OpsCommonDevice)]
	public class DbOpsControlDevice : DbOpsDevice
	{
		/// <summary>
		/// Shared by every instance: SetEmptyObject on any instance replaces the reference that EmptyObjRef returns.
		/// </summary>
		private static IDbObject _dbEmptyRef;

		public override System.Type ObjectType()
		{
			return typeof(OpsControlDevice);
		}

		public override void SetEmptyObject(IDbObject emptyObject)
		{
			_dbEmptyRef = emptyObject;
		}

		public static IDbObject EmptyObjRef
		{
			get { return _dbEmptyRef; }
		}
	}
}

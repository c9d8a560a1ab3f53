using Galmeria.Data;
using Galmeria.Studio.Reflection;

namespace Galmeria.OPS.DbObjects
{
	/// <summary>
	/// Каталог устройств контроля и управления.
	/// </summary>
	[ItemSerializable]
	[DataType(Name = "OpsControlAndOperationDevice", Text = "Устройства контроля и управления", Category = DbOpsCategoryList.OpsCommonDevice)]
	public class DbOpsControlAndOperationDevice : DbOpsDevice
	{
		/// <summary>
		/// Shared by every instance: SetEmptyObject on any instance replaces the reference that EmptyObjRef returns.
		/// </summary>
		private static IDbObject _dbEmptyRef;

		public override System.Type ObjectType()
		{
			return typeof(OpsControlAndOperationDevice);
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

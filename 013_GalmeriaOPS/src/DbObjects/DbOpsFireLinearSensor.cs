using Galmeria.Data;
using Galmeria.Studio.Reflection;

namespace Galmeria.OPS.DbObjects
{
	/// <summary>
	/// Каталог линейных пожарных извещателей (приемник и излучатель); базовое основание, как у точечных, задаётся в DbOpsFireSensor.
	/// </summary>
	[ItemSerializable]
	[DataType(Name = "OpsFireLinearSensor", Text = "Извещатели линейные", Category = DbOpsCategoryList.OpsFireAlarm)]
	public class DbOpsFireLinearSensor : DbOpsFireSensor
	{
		/// <summary>
		/// Shared by every instance: SetEmptyObject on any instance replaces the reference that EmptyObjRef returns.
		/// </summary>
		private static IDbObject _dbEmptyRef;

		public override System.Type ObjectType()
		{
			return typeof(OpsLinearSensor);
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

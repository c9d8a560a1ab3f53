/*
 * DbScsOrganaizerPanel is the database record type for cable organizer panels. It is a DbScsPanel
 * that maps to ScsOrganaizerPanel drawing objects and stores one static empty reference, written
 * by SetEmptyObject and read through EmptyObjRef.
 */
namespace Galmeria.SCS.DbObjects {
	using System;
	using Galmeria.Data;
	using Galmeria.Studio;
	using Galmeria.Studio.Reflection;

	/// <summary>
	/// Кабельный организатор
	/// </summary>

	[ItemSerializable]
	[DataType(Name = "Кабельные органайзеры", Text = "Кабельные организаторы", Category = "Устройства\\Монтажные шкафы и панели",
		Icon = ObjectLib.WireCommon.Images.connector)]
	public class DbScsOrganaizerPanel : DbScsPanel {
		private static IDbObject _dbEmptyRef;

		public override Type ObjectType() {
			return typeof(ScsOrganaizerPanel);
		}

		public override void SetEmptyObject(IDbObject emptyObject) {
			_dbEmptyRef = emptyObject;
		}

		public static IDbObject EmptyObjRef {
			get { return _dbEmptyRef; }
		}
	} 
}

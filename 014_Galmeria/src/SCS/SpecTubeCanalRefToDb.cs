/*
 * Specification row for a tube canal, linked to the database by a stored id, with its length in
 * SpecCount and no child rows. A safety margin given as a percentage becomes a multiplier shared
 * by all instances.
 */
namespace Galmeria.SCS
{
	using System.Collections.Generic;

	using Galmeria.Acad;
	using Galmeria.CAE;
	using Galmeria.Data;
	using Galmeria.SCS.DbObjects;

	[SpecTable(Text = "Трубы", Category = "Оборудование системы кабельных каналов\\Трубы")]
	public class SpecTubeCanalRefToDb : RefToDbObject, IDbSpecificationObject, IDbIdProvider
	{
		protected override IDbObject EmptyDbRef()
		{
			return DbScsTubeCanal.EmptyObjRef;
		}

		[SpecField(Text = "Привязка к БД")]
		public DbScsTubeCanal Db
		{
			get { return DbRef as DbScsTubeCanal; }
		}

		public bool IsSpec
		{
			get
			{
				return true;
			}
			set
			{}
		}

		private int _dbId;
		public int DbId
		{
			get { return _dbId; }
			set
			{
				_dbId = value;
			}
		}

		protected override int GetDbId()
		{
			return _dbId;
		}

		public List<IDbSpecificationObject> ChildReportObjects
		{
			get
			{
				var childs = new List<IDbSpecificationObject>();
				return childs;
			}
		}

		private double _specCount = 1;
		[SpecField(Text = "Длина, м")]
		public double SpecCount
		{
			get { return _specCount; }
			set { _specCount = value; }
		}

		/// <summary>
		/// Устанавливает масштабный коэффициент на длину труб
		/// </summary>
		/// <param name="coef">Коэффициент в процентах</param>
		public static void SetSafeCoef(double coef)
		{
			// A negative percentage means no margin. Otherwise, for example, 20 becomes 1.2.
			if (coef < 0)
			{
				_safeCoef = 1;
			}
			else
			{
				_safeCoef = 1 + coef/100;
			}
		}

		/// <summary>
		/// Static, so SetSafeCoef and the SafeCoef setter both change the value every instance
		/// reports.
		/// </summary>
		private static double _safeCoef = 1;
		[SpecField(Text = "Коэффициент запаса")]
		public double SafeCoef
		{
			get { return _safeCoef; }
			set { _safeCoef = value; }
		}
	}
}

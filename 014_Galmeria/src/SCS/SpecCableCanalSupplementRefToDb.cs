/*
 * Specification row for a cable canal supplement linked to a database record. It carries a count
 * and a reserve coefficient.
 */
using System.Collections.Generic;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.Reflection;

using Galmeria.Data;
using Galmeria.SCS.DbObjects;

namespace Galmeria.SCS
{
	/// <summary>
	/// Дополнительные элементы кабельных каналов для отдельной таблицы
	/// </summary>
	[SpecTable(Text = "Короба (крышки, перегородки)", Category = "Оборудование системы кабельных каналов")]
	public class SpecCableCanalSupplementRefToDb : RefToDbObject, IDbSpecificationObject, IDbIdProvider
	{
		/// <summary>
		/// Starts at -1 until assigned; GetDbId reports this value.
		/// </summary>
		private int _DbId = -1;

		protected override IDbObject EmptyDbRef()
		{
			return DbScsCableCanalSupplement.EmptyObjRef;
		}

		[SpecField(Text = "Привязка к БД")]
		public DbScsCableCanalSupplement Db { get { return base.DbRef as DbScsCableCanalSupplement; } }

		public bool IsSpec { get { return true; } set { } }

		public int DbId
		{
			get { return _DbId; }
			set { _DbId = value; }
		}

		protected override int GetDbId()
		{
			return DbId;
		}

		public List<IDbSpecificationObject> ChildReportObjects
		{
			// A fresh empty list on every call; this row has no child rows.
			get { return new List<IDbSpecificationObject>(); }
		}
		
		private double _specCount = 1;
		/// <summary>
		/// суммированная длина плдключ
		/// </summary>
		[SpecField(Text = "Длина, м")]
		public double SpecCount
		{
			get { return _specCount; ; }
			set { _specCount = value; }
		}

		/// <summary>
		/// Turns a percentage into a multiplier: 10 gives 1.1, and negative values give 1. The
		/// coefficient is a static field, so it applies to every instance, and so does the SafeCoef
		/// setter.
		/// </summary>
		public static void SetSafeCoef(double coef)
		{
			if (coef < 0)
			{
				_safeCoef = 1;
				return;
			}
			_safeCoef = (1 + (coef / 100));
		}
		private static double _safeCoef = 1;

		[SpecField(Text = "Коэффициент запаса")]
		public double SafeCoef
		{
			get { return _safeCoef; }
			set { _safeCoef = value; }
		}
	}

}

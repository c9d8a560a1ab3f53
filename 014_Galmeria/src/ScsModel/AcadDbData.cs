using System;
using System.Collections.Generic;
using System.ComponentModel;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.Data;
using Galmeria.Data.UI;
using Galmeria.Reflection;

namespace Galmeria.SCS
{
	/// <summary>
	/// A data object of the drawing bound to one catalogue record by DbId (the RefToDbObject pattern of
	/// AcadObject): a subclass names its record type through EmptyDbRef and reads it through DbRef; the
	/// object is a specification row counted by SpecCount.
	/// </summary>
	[Serializable]
	public abstract class AcadDbData : AcadData, IDbSpecificationObject, IDbIdProvider
	{
		private int _dbId = -1;
		private double _specCount = 1;
		private bool _isSpec = true;

		[UgoProperty]
		[Property(Text = "Привязка к БД", Category = "Параметры БД", ReadOnly = false)]
		[RefreshProperties(RefreshProperties.All)]
		[TypeConverter(typeof(DbIdConverter))]
		public int DbId
		{
			get { return _dbId; }
			set { _dbId = value; }
		}

		public Type DbIdType
		{
			get { return EmptyDbRef().GetType(); }
		}

		protected override int GetDbId()
		{
			return DbId;
		}

		[UgoProperty]
		[SpecField(Text = "Количество")]
		public double SpecCount
		{
			get { return _specCount; }
			set { _specCount = value; }
		}

		public bool IsSpec
		{
			get { return _isSpec; }
			set { _isSpec = value; }
		}

		/// <summary>
		/// The rows this object adds below itself; none unless a subclass says so.
		/// </summary>
		public virtual List<IDbSpecificationObject> ChildReportObjects
		{
			get { return new List<IDbSpecificationObject>(); }
		}
	}
}

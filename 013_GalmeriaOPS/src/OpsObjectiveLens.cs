using System.Collections.Generic;
using Galmeria.Acad;
using Galmeria.OPS.DbObjects;

namespace Galmeria.OPS
{
	/// <summary>
	/// Объектив камеры: запись каталога объективов, загруженная в камеру (OpsSecurityCamera.ObjectiveLens).
	/// It has no drawing of its own; a complex camera lists it as a child item of the specification.
	/// </summary>
	public class OpsObjectiveLens : DbOpsObjectiveLens, IDbSpecificationObject
	{
		List<IDbSpecificationObject> IDbSpecificationObject.ChildReportObjects
		{
			// A lens has no child items in the specification.
			get { return new List<IDbSpecificationObject>(); }
		}

		/// <summary>
		/// One lens per camera.
		/// </summary>
		public double SpecCount
		{
			get { return 1; }
			set { }
		}

		public bool IsSpec
		{
			get { return true; }
			set { }
		}
	}
}

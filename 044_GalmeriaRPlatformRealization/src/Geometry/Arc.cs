/*
 * Wraps a Revit arc as the platform's IArc. Its normal and center are converted from Revit XYZ
 * into platform geometry on each access, and curve behaviour comes from the Curve base.
 */
using Galmeria.Geometry.Objects;
using Galmeria.RBim.RPlatform.Geometry;
using Galmeria.RPlatform.Realization.Extensions;
using Autodesk.Revit.DB;

namespace Galmeria.RPlatform.Realization.Geometry
{
	internal sealed class Arc : Curve, IArc
	{
		private Autodesk.Revit.DB.Arc RevitArc { get; }

		public Arc(Autodesk.Revit.DB.Arc revitArc) : base(revitArc)
		{
			Guard.ThrowIf.Argument.IsNull(revitArc, nameof(revitArc));
			RevitArc = revitArc;
		}

		public Vector3D Normal => RevitArc.Normal.ToPoint3D().ToVector();
		public Point3D Center => RevitArc.Center.ToPoint3D();
	}
}

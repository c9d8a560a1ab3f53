/*
 * Builds a Revit CurveLoop from platform curves and wraps it.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Galmeria.RBim.RPlatform.Geometry;

namespace Galmeria.RPlatform.Realization.Geometry
{
	internal sealed class CurveLoopFactory : ICurveLoopFactory
	{
		public ICurveLoop Create(IEnumerable<ICurve> curves)
		{
			Guard.ThrowIf.Argument.IsNull(curves, nameof(curves));
			// OfType drops any ICurve that is not the platform's Curve wrapper, so only those
			// curves reach CurveLoop.Create.
			var revitCurves = curves
				.OfType<Curve>()
				.Select(c => c.RevitCurve)
				.ToList();
			return new CurveLoop(Autodesk.Revit.DB.CurveLoop.Create(revitCurves));
		}
	}
}

/*
 * Holds a Revit CurveLoop behind the platform's ICurveLoop so factories can pass it around and
 * later unwrap it through RevitCurveLoop.
 */
using Autodesk.Revit.DB;
using Galmeria.RBim.RPlatform.Geometry;

namespace Galmeria.RPlatform.Realization.Geometry
{
	internal sealed class CurveLoop : ICurveLoop
	{
		public Autodesk.Revit.DB.CurveLoop RevitCurveLoop { get; }

		public CurveLoop(Autodesk.Revit.DB.CurveLoop revitCurveLoop)
		{
			Guard.ThrowIf.Argument.IsNull(revitCurveLoop, nameof(revitCurveLoop));
			RevitCurveLoop = revitCurveLoop;
		}
	}
}

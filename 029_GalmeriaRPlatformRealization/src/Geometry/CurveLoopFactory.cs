/*
 * Builds a Revit CurveLoop from platform curves and wraps it in CurveLoop.
 */
using Autodesk.Revit.DB;
using Galmeria.RBim.RPlatform.Geometry;
using Guard;
using System.Collections.Generic;
using System.Linq;

namespace Galmeria.RPlatform.Realization.Geometry
{
    internal sealed class CurveLoopFactory : ICurveLoopFactory
    {
        public ICurveLoop Create(IEnumerable<ICurve> curves)
        {
            Guard.ThrowIf.Argument.IsNull(curves, nameof(curves));

            return new CurveLoop(Autodesk.Revit.DB.CurveLoop.Create(
                curves.OfType<Geometry.Curve>().Select(c => c.RevitCurve).ToList()));
        }
    }
}

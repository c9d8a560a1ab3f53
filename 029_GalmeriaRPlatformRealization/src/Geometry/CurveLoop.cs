/*
 * Holds a Revit CurveLoop so that platform code can pass it around as ICurveLoop. The wrapped loop
 * is set once and must not be null.
 */
using Autodesk.Revit.DB;
using Galmeria.RBim.RPlatform.Geometry;
using Guard;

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

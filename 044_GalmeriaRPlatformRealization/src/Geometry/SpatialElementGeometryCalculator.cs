/*
 * Computes the bounding geometry of spaces with one Revit calculator that is created for a given
 * document and reused for every request.
 */
using Autodesk.Revit.DB;
using Galmeria.RBim.RPlatform.Geometry;
using Galmeria.RBim.RPlatform.General;
using Galmeria.RBim.RPlatform.Types.Mechanical;
using Galmeria.RPlatform.Realization.General;
using Galmeria.RPlatform.Realization.Types.Mechanical;

namespace Galmeria.RPlatform.Realization.Geometry
{
    internal sealed class SpatialElementGeometryCalculator : ISpatialElementGeometryCalculator
    {
        private readonly global::Autodesk.Revit.DB.SpatialElementGeometryCalculator _calculator;

        public SpatialElementGeometryCalculator(IRevitDocument document)
        {
            Guard.ThrowIf.Argument.IsNull(document, nameof(document));

            // The calculator is built once here and stays bound to this document for the object's
            // whole lifetime.
            _calculator = new global::Autodesk.Revit.DB.SpatialElementGeometryCalculator(((RevitDocument) document).Document);
        }

        public ISpatialElementGeometryResult GetSpatialElementGeometryResult(ISpace space)
        {
            Guard.ThrowIf.Argument.IsNull(space, nameof(space));

            // Any exception, including a failed cast of the space, is swallowed and reported as
            // null, so callers must check the result before using it.
            try
            {
                var revitSpace = ((Space) space).RevitSpace;
                var results = _calculator.CalculateSpatialElementGeometry(revitSpace);

                return new SpatialElementGeometryResult(results);
            }
            catch
            {
                return null;
            }
        }
    }
}

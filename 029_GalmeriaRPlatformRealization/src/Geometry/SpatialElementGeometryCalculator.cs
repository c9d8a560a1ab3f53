/*
 * Computes the boundary geometry of a mechanical space with one Revit calculator, built for the
 * given document when this object is created and reused for every space passed in.
 */
using Galmeria.RBim.RPlatform.Geometry;
using Galmeria.RBim.RPlatform.General;
using Galmeria.RBim.RPlatform.Types.Mechanical;
using Galmeria.RPlatform.Realization.Types.Mechanical;
using Galmeria.RPlatform.Realization.General;
using Guard;
using SpatialElementGeometryCalculatorImplementation = Autodesk.Revit.DB.SpatialElementGeometryCalculator;
using SpatialElement = Autodesk.Revit.DB.SpatialElement;

namespace Galmeria.RPlatform.Realization.Geometry
{
	internal sealed class SpatialElementGeometryCalculator : ISpatialElementGeometryCalculator
	{
		private readonly SpatialElementGeometryCalculatorImplementation _calculator;
		public SpatialElementGeometryCalculator(IRevitDocument document)
		{
			Guard.ThrowIf.Argument.IsNull(document, nameof(document));
			// The document must be this layer's RevitDocument wrapper; the calculator stays bound
			// to that document.
			_calculator = new SpatialElementGeometryCalculatorImplementation(((RevitDocument) document).Document);
		}

		public ISpatialElementGeometryResult GetSpatialElementGeometryResult(ISpace space)
		{
			Guard.ThrowIf.Argument.IsNull(space, nameof(space));
			// Any exception from the casts or the Revit calculation is caught and turned into
			// null, so callers must check the result for null.
			try
			{
				return new SpatialElementGeometryResult(_calculator.CalculateSpatialElementGeometry((SpatialElement)((Space) space).RevitSpace));
			}
			catch
			{
				return null;
			}
		}
	}
}

/*
 * Adapts a Revit model curve element to the platform's IModelCurve and exposes its geometric
 * curve.
 */
using Autodesk.Revit.DB;
using Galmeria.RBim.RPlatform.Geometry;
using Galmeria.RPlatform.Realization.General;
using Guard;
using ModelCurveImplementation = Autodesk.Revit.DB.ModelCurve;

namespace Galmeria.RPlatform.Realization.Geometry
{
	public sealed class RevitModelCurve : RevitElement, IModelCurve
	{
		private readonly ModelCurveImplementation _revitModelCurve;
		public RevitModelCurve(ModelCurveImplementation modelCurve) : base(modelCurve)
		{
			Guard.ThrowIf.Argument.IsNull(modelCurve, nameof(modelCurve));
			_revitModelCurve = modelCurve;
		}

		/// <summary>
		/// A new Curve wrapper is built on every read, so two reads give distinct objects over the
		/// same Revit curve.
		/// </summary>
		public ICurve GeometryCurve => new Curve(_revitModelCurve.GeometryCurve);
	}
}

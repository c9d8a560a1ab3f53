/*
 * Wraps a Revit model curve as a platform element and exposes its geometry curve through the
 * library's curve wrapper.
 */
using Autodesk.Revit.DB;
using Galmeria.RBim.RPlatform.Geometry;
using Galmeria.RBim.RPlatform.General;
using Galmeria.RPlatform.Realization.General;

namespace Galmeria.RPlatform.Realization.Geometry
{
    public sealed class RevitModelCurve : RevitElement, IModelCurve
    {
        private readonly ModelCurve _revitModelCurve;

        public RevitModelCurve(ModelCurve modelCurve)
            : base(modelCurve)
        {
            Guard.ThrowIf.Argument.IsNull(modelCurve, nameof(modelCurve));

            _revitModelCurve = modelCurve;
        }

        /// <summary>
        /// A new Curve wrapper is built on every read, so two reads give distinct wrapper objects.
        /// </summary>
        public ICurve GeometryCurve => new Curve(_revitModelCurve.GeometryCurve);
    }
}

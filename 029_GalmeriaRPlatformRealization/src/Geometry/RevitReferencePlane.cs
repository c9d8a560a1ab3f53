/*
 * Adapts a Revit reference plane element to the platform interface and exposes its Revit reference
 * wrapped as an element reference.
 */
using Autodesk.Revit.DB;
using Galmeria.RBim.RPlatform.Geometry;
using Galmeria.RPlatform.Realization.General;
using Guard;
using ReferencePlaneImplementation = Autodesk.Revit.DB.ReferencePlane;

namespace Galmeria.RPlatform.Realization.Geometry
{
	public sealed class RevitReferencePlane : RevitElement, IRevitReferencePlane
	{
		private readonly ReferencePlaneImplementation _referencePlane;

		public RevitReferencePlane(ReferencePlaneImplementation referencePlane) : base(referencePlane)
		{
			Guard.ThrowIf.Argument.IsNull(referencePlane, nameof(referencePlane));
			_referencePlane = referencePlane;
		}

		/// <summary>
		/// A fresh ElementReference is built on every read from the plane's Revit reference.
		/// </summary>
		public Galmeria.RBim.RPlatform.General.IElementReference Reference => new ElementReference(_referencePlane.GetReference());
	}
}

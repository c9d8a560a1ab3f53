/*
 * Adapts a Revit sketch plane element and hands out a wrapped reference to its plane.
 */
using Autodesk.Revit.DB;
using Galmeria.RBim.RPlatform.Geometry;
using Galmeria.RPlatform.Realization.General;
using Guard;

namespace Galmeria.RPlatform.Realization.Geometry
{
	public sealed class RevitSketchPlane : RevitElement, IRevitSketchPlane
	{
		public SketchPlane SketchPlane { get; }

		public RevitSketchPlane(SketchPlane sketchPlane) : base(sketchPlane)
		{
			Guard.ThrowIf.Argument.IsNull(sketchPlane, nameof(sketchPlane));
			SketchPlane = sketchPlane;
		}

		/// <summary>
		/// Each call wraps a new ElementReference around the sketch plane's plane reference.
		/// </summary>
		public Galmeria.RBim.RPlatform.General.IElementReference GetPlaneReference() => new ElementReference(SketchPlane.GetPlaneReference());
	}
}

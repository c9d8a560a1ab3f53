/*
 * Wraps a Revit plane and turns it into an element reference by placing a sketch plane on it in a
 * given document.
 */
using Autodesk.Revit.DB;
using Guard;
using Galmeria.RBim.RPlatform.Geometry;
using PlaneImplementation = Autodesk.Revit.DB.Plane;
using Galmeria.RBim.RPlatform.General;
using Galmeria.RPlatform.Realization.General;

namespace Galmeria.RPlatform.Realization.Geometry
{
	public sealed class Plane : IPlane
	{
		public PlaneImplementation RevitPlane { get; }

		public Plane(PlaneImplementation revitPlane)
		{
			Guard.ThrowIf.Argument.IsNull(revitPlane, nameof(revitPlane));
			RevitPlane = revitPlane;
		}

		/// <summary>
		/// Each call creates a new SketchPlane element, so it needs a document open for changes,
		/// and the document must be this layer's RevitDocument wrapper or the cast throws.
		/// </summary>
		public IElementReference GetReference(IRevitDocument document)
		{
			Guard.ThrowIf.Argument.IsNull(document, nameof(document));
			SketchPlane sketchPlane = SketchPlane.Create(((RevitDocument)document).Document, RevitPlane);
			return new ElementReference(sketchPlane.GetPlaneReference());
		}
	}
}

/*
 * Wraps the result of a spatial element geometry calculation, giving the space's solid and
 * classifying which kind of building element bounds a given face. The face is looked up in the
 * result, and its bounding element is fetched from the host document or, through a link instance,
 * from a linked document.
 */
using System.Linq;
using Galmeria.RBim.RPlatform.Geometry;
using Galmeria.RBim.RPlatform.General;
using Galmeria.RPlatform.Realization.General;
using Guard;
using Autodesk.Revit.DB;
using SpatialElementGeometryResults = Autodesk.Revit.DB.SpatialElementGeometryResults;

namespace Galmeria.RPlatform.Realization.Geometry
{
	public sealed class SpatialElementGeometryResult : ISpatialElementGeometryResult
	{
		private readonly SpatialElementGeometryResults _revitResult;

		public SpatialElementGeometryResult(SpatialElementGeometryResults results)
		{
			Guard.ThrowIf.Argument.IsNull(results, nameof(results));
			_revitResult = results;
		}

		/// <summary>
		/// Each call wraps the Revit geometry in a new Solid.
		/// </summary>
		public ISolid GetSpatialElementGeometry() => new Solid(_revitResult.GetGeometry());

		public SpatialBoundaryElementType GetBoundaryElementType(IFace face, IRevitDocument document)
		{
			Guard.ThrowIf.Argument.IsNull(face, nameof(face));
			Guard.ThrowIf.Argument.IsNull(document, nameof(document));

			// Only the first subface recorded for the face is used, and a face with no subfaces
			// gives Undefined; the face must be this layer's Face wrapper.
			SpatialElementBoundarySubface spatialElementBoundarySubface = _revitResult.GetBoundaryFaceInfo(((Face) face).RevitFace).FirstOrDefault();
			if (spatialElementBoundarySubface != null)
			{
				Element element = null;
				// A valid host id means the bounding element lives in this document; otherwise it
				// is looked up through the link instance.
				if (spatialElementBoundarySubface.SpatialBoundaryElement.HostElementId != ElementId.InvalidElementId)
				{
					element = ((RevitDocument)document).Document.GetElement(spatialElementBoundarySubface.SpatialBoundaryElement.HostElementId);
				}
				else if (((RevitDocument)document).Document.GetElement(spatialElementBoundarySubface.SpatialBoundaryElement.LinkInstanceId) is RevitLinkInstance revitLinkInstance)
				{
					// If the link document is null, element stays null and the result is
					// Undefined.
					element = revitLinkInstance.GetLinkDocument()?.GetElement(spatialElementBoundarySubface.SpatialBoundaryElement.LinkedElementId);
				}

				// Walls map to Wall, ceilings to Roof and floors to Floor; any other element, or
				// none at all, gives Undefined.
				if (element is Autodesk.Revit.DB.Wall)
				{
					return SpatialBoundaryElementType.Wall;
				}
				else if (element is Autodesk.Revit.DB.Ceiling)
				{
					return SpatialBoundaryElementType.Roof;
				}
				else if (element is Autodesk.Revit.DB.Floor)
				{
					return SpatialBoundaryElementType.Floor;
				}
			}
			return SpatialBoundaryElementType.Undefined;
		}
	}
}

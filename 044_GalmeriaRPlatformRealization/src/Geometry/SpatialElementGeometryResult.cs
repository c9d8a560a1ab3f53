/*
 * Wraps the result of a space geometry calculation, exposing the space's solid and classifying
 * what bounds a given face of it. Classification finds the Revit element behind the face's first
 * boundary sub-face, either in the host document or through a link instance. It then maps that
 * element to Wall, Ceiling, Floor or NotBounding.
 */
using System.Linq;
using Autodesk.Revit.DB;
using Galmeria.RBim.RPlatform.Geometry;
using Galmeria.RBim.RPlatform.General;
using Galmeria.RPlatform.Realization.General;

namespace Galmeria.RPlatform.Realization.Geometry
{
    public sealed class SpatialElementGeometryResult : ISpatialElementGeometryResult
    {
        private readonly global::Autodesk.Revit.DB.SpatialElementGeometryResults _revitResult;

        public SpatialElementGeometryResult(global::Autodesk.Revit.DB.SpatialElementGeometryResults results)
        {
            Guard.ThrowIf.Argument.IsNull(results, nameof(results));

            _revitResult = results;
        }

        public ISolid GetSpatialElementGeometry()
        {
            var revitSolid = _revitResult.GetGeometry();

            return new Solid(revitSolid);
        }

        public SpatialBoundaryElementType GetBoundaryElementType(IFace face, IRevitDocument document)
        {
            Guard.ThrowIf.Argument.IsNull(face, nameof(face));
            Guard.ThrowIf.Argument.IsNull(document, nameof(document));

            var revitFace = ((Face) face).RevitFace;
            // The face must be the realization's Face wrapper, because its Revit face is the key
            // used to look up the boundary info.
            var boundaryFaceInfo = _revitResult.GetBoundaryFaceInfo(revitFace);
            // Only the first sub-face is examined; an empty list yields null, and the method falls
            // through to NotBounding.
            var boundarySubFaceInfo = boundaryFaceInfo.FirstOrDefault();

            if (boundarySubFaceInfo != null)
            {
                Element revitElement = null;
                var revitDocument = ((RevitDocument) document).Document;

                // A valid host id means the bounding element lives in this document; otherwise the
                // link instance id is tried.
                if (boundarySubFaceInfo.SpatialBoundaryElement.HostElementId != ElementId.InvalidElementId)
                {
                    revitElement = revitDocument.GetElement(boundarySubFaceInfo.SpatialBoundaryElement.HostElementId);
                }
                else if (revitDocument.GetElement(boundarySubFaceInfo.SpatialBoundaryElement.LinkInstanceId) is RevitLinkInstance link)
                {
                    // If the link's document is not loaded, GetLinkDocument returns null,
                    // revitElement stays null and the switch gives NotBounding.
                    revitElement = link.GetLinkDocument()?.GetElement(boundarySubFaceInfo.SpatialBoundaryElement.LinkedElementId);
                }

                // A null element, or any type other than Wall, Ceiling or Floor, maps to
                // NotBounding.
                switch (revitElement)
                {
                    case Wall _:
                        return SpatialBoundaryElementType.Wall;
                    case Ceiling _:
                        return SpatialBoundaryElementType.Ceiling;
                    case Floor _:
                        return SpatialBoundaryElementType.Floor;
                    default:
                        return SpatialBoundaryElementType.NotBounding;
                }
            }

            return SpatialBoundaryElementType.NotBounding;
        }
    }
}

/*
 * Builds a tessellated face from an ordered outer loop of points and a material id. Each point is
 * converted to a Revit XYZ in collection order, and the resulting Revit face is wrapped in the
 * platform face type.
 */
using Autodesk.Revit.DB;
using Galmeria.RBim.RPlatform.Geometry;
using Galmeria.RBim.RPlatform.General;
using Galmeria.Geometry.Objects;
using System;
using System.Collections.Generic;
using System.Linq;
using Galmeria.RPlatform.Realization.Extensions;

namespace Galmeria.RPlatform.Realization.Geometry
{
    internal sealed class TessellatedFaceFactory : ITessellatedFaceFactory
    {
        public ITessellatedFace Create(IReadOnlyCollection<Point3D> outerLoopVertices, RevitElementId materialId)
        {
            Guard.ThrowIf.Argument.IsNullOrEmpty(outerLoopVertices, nameof(outerLoopVertices));
            Guard.ThrowIf.Argument.IsNull(materialId, nameof(materialId));

            // A face needs at least three corners. Null or empty input is already rejected above,
            // so this check catches loops of one or two vertices.
            if (outerLoopVertices.Count < 3)
            {
                throw new ArgumentOutOfRangeException(nameof(outerLoopVertices));
            }
            
            return new TessellatedFace(new Autodesk.Revit.DB.TessellatedFace(
                outerLoopVertices.Select(p => p.ToXyz()).ToList(), materialId.ToRevitId()));
        }
    }
}

/*
 * Builds a wrapped Revit tessellated face from outer-loop points and a material id. It converts
 * each point and the id to their Revit forms, creates the Revit face, and returns it inside the
 * platform's face type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Galmeria.RBim.RPlatform.Geometry;
using Galmeria.RPlatform.Realization.Extensions;

namespace Galmeria.RPlatform.Realization.Geometry
{
	internal sealed class TessellatedFaceFactory : ITessellatedFaceFactory
	{
		public ITessellatedFace Create(IReadOnlyCollection<Galmeria.Geometry.Objects.Point3D> outerLoopVertices, Galmeria.RBim.RPlatform.General.RevitElementId materialId)
		{
			Guard.ThrowIf.Argument.IsNullOrEmpty(outerLoopVertices, nameof(outerLoopVertices));
			Guard.ThrowIf.Argument.IsNull(materialId, nameof(materialId));

			// A face needs at least three vertices to enclose an area, so a list of two points
			// throws here before Revit is called.
			if (outerLoopVertices.Count < 3)
			{
				throw new ArgumentOutOfRangeException(nameof(outerLoopVertices));
			}

			// Points are converted in the order given and copied into a list before the Revit face
			// is built.
			var revitFace = new Autodesk.Revit.DB.TessellatedFace(outerLoopVertices.Select(p => p.ToXyz()).ToList(), materialId.ToRevitId());
			return new Galmeria.RPlatform.Realization.Geometry.TessellatedFace(revitFace);
		}
	}
}

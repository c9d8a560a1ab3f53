/*
 * Wraps Revit's TessellatedShapeBuilder so callers can add tessellated faces in connected face
 * sets, build them into a solid and read back the geometry. Calls follow Revit's order: open a
 * face set, add faces, close it, then Build, then GetGeometricalObjects. The build result is
 * stored in a field between those last two calls.
 */
using Galmeria.RBim.RPlatform.Geometry;
using Galmeria.RBim.RPlatform.Exceptions;
using Autodesk.Revit.DB;
using Autodesk.Revit.Exceptions;

namespace Galmeria.RPlatform.Realization.Geometry
{
	using System.Collections.Generic;
	using System.Linq;

	public sealed class TessellatedShapeBuilder : ITessellatedShapeBuilder
	{
		private TessellatedShapeBuilderResult _revitTessellatedShapeBuilderResult;
		private Autodesk.Revit.DB.TessellatedShapeBuilder RevitTessellatedShapeBuilder { get; }

		public TessellatedShapeBuilder()
		{
			RevitTessellatedShapeBuilder = new Autodesk.Revit.DB.TessellatedShapeBuilder();
		}

		public void AddFace(ITessellatedFace face)
		{
			Guard.ThrowIf.Argument.IsNull(face, nameof(face));
			RevitTessellatedShapeBuilder.AddFace(((TessellatedFace) face).RevitTessellatedFace);
		}

		public void OpenConnectedFaceSet(bool isSolid)
		{
			RevitTessellatedShapeBuilder.OpenConnectedFaceSet(isSolid);
		}

		public void CloseConnectedFaceSet()
		{
			RevitTessellatedShapeBuilder.CloseConnectedFaceSet();
		}

		public void Build()
		{
			try
			{
				// With target Solid and fallback Abort, only a solid is accepted. The build fails
				// rather than yielding a lesser shape, and no graphics style is assigned.
				_revitTessellatedShapeBuilderResult =
					RevitTessellatedShapeBuilder.Build(TessellatedShapeBuilderTarget.Solid,
						TessellatedShapeBuilderFallback.Abort, ElementId.InvalidElementId);
			}
			catch (InvalidOperationException exception)
			{
				// Revit's InvalidOperationException is rethrown as the platform's exception with
				// the same message, so callers need no reference to Revit exceptions.
				throw new GalmeriaInvalidOperationException(exception.Message);
			}
		}

		public void Clear()
		{
			// Empties the Revit builder but keeps the result stored by an earlier Build.
			RevitTessellatedShapeBuilder.Clear();
		}

		public IEnumerable<IGeometryObject> GetGeometricalObjects(IGeometryObjectFactory geometryObjectFactory)
		{
			Guard.ThrowIf.Argument.IsNull(geometryObjectFactory, nameof(geometryObjectFactory));
			// Reads the result of the last Build and wraps each Revit object so the factory can
			// pick its platform type. The sequence is evaluated lazily.
			return _revitTessellatedShapeBuilderResult.GetGeometricalObjects()
				.Select(o => geometryObjectFactory.Get(new GeometryObject(o)));
		}
	}
}

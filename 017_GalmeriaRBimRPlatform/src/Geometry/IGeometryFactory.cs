/*
 * Bundles the geometry factories and helpers in one object, so callers get arcs, lines, loops,
 * solids, booleans, transforms, planes and tessellation services from one place.
 */
namespace Galmeria.RBim.RPlatform.Geometry
{
	public interface IGeometryFactory
	{
		IArcFactory ArcFactory { get; }
		ILineFactory LineFactory { get; }
		ICurveLoopFactory CurveLoopFactory { get; }
		ISolidFactory SolidFactory { get; }
		IBooleanOperations BooleanOperations { get; }
		ITransformFactory TransformFactory { get; }
		ISolidUtils SolidUtils { get; }
		ISpatialElementGeometryCalculator SpatialElementGeometryCalculator { get; }
		IPlaneFactory PlaneFactory { get; }
		/// <summary>
		/// This property and the three after it have setters, so the direct-shape and tessellation
		/// services can be replaced after construction; the other properties are read-only.
		/// </summary>
		IDirectShapeFactory DirectShapeFactory { get; set; }
		ITessellatedFaceFactory TessellatedFaceFactory { get; set; }
		ITessellatedShapeBuilder TessellatedShapeBuilder { get; set; }
		IGeometryObjectFactory GeometryObjectFactory { get; set; }
		ISolidOptionsFactory SolidOptionsFactory { get; }
	}
}

/*
 * Bundles the geometry helper factories behind one object, so callers reach all of them through a
 * single IGeometryFactory. Property initializers create each helper once per GeometryFactory, and
 * they run before the constructor body. Only the spatial element calculator needs the document.
 * The four properties that have setters can be replaced after construction; the others stay fixed.
 */
using Galmeria.RBim.RPlatform.General;
using Galmeria.RBim.RPlatform.Geometry;
using Argument = Guard.ThrowIf.Argument;

namespace Galmeria.RPlatform.Realization.Geometry
{
    /// <summary>
    ///     Генератор геометрии примитивов revit
    /// </summary>
    internal sealed class GeometryFactory : IGeometryFactory
    {
        public GeometryFactory(IRevitDocument document)
        {
            Argument.IsNull(document, nameof(document));
            // A null document throws here, before the calculator is built, although the other
            // helpers already exist at this point.
            SpatialElementGeometryCalculator = new SpatialElementGeometryCalculator(document);
        }

        public IArcFactory ArcFactory { get; } = new ArcFactory();

        public ILineFactory LineFactory { get; } = new LineFactory();

        public ICurveLoopFactory CurveLoopFactory { get; } = new CurveLoopFactory();

        public ISolidFactory SolidFactory { get; } = new SolidFactory();

        public IBooleanOperations BooleanOperations { get; } = new BooleanOperations();

        public ITransformFactory TransformFactory { get; } = new TransformFactory();

        public ISolidUtils SolidUtils { get; } = new SolidUtils();

        public IPlaneFactory PlaneFactory { get; } = new PlaneFactory();

        public IDirectShapeFactory DirectShapeFactory { get; set; } = new DirectShapeFactory();

        public ITessellatedFaceFactory TessellatedFaceFactory { get; set; } = new TessellatedFaceFactory();

        public ITessellatedShapeBuilder TessellatedShapeBuilder { get; set; } = new TessellatedShapeBuilder();

        public IGeometryObjectFactory GeometryObjectFactory { get; set; } = new GeometryObjectFactory();

        public ISolidOptionsFactory SolidOptionsFactory { get; } = new SolidOptionsFactory();

        /// <summary>
        /// Stays bound to the document given to the constructor for as long as this object lives.
        /// </summary>
        public ISpatialElementGeometryCalculator SpatialElementGeometryCalculator { get; }
    }
}

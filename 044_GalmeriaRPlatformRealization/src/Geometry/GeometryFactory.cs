/*
 * Groups the realization's geometry factories and utilities behind one object. Most members are
 * created with parameterless constructors when this factory is built. Only the spatial element
 * geometry calculator needs the document, which is why the constructor requires one. The direct
 * shape factory, tessellated face factory, shape builder and object factory have public setters,
 * so callers can replace them afterwards.
 */
using System;
using Galmeria.RBim.RPlatform.Geometry;
using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RPlatform.Realization.Geometry
{
    internal sealed class GeometryFactory:IGeometryFactory
    {
        public ISpatialElementGeometryCalculator SpatialElementGeometryCalculator { get;  }
        
        public IArcFactory ArcFactory { get; }=new ArcFactory();

        public ILineFactory LineFactory { get; }=new LineFactory();

        public ICurveLoopFactory CurveLoopFactory { get; }=new CurveLoopFactory();

        public ISolidFactory SolidFactory { get; }=new SolidFactory();

        public IBooleanOperations BooleanOperations { get; }=new BooleanOperations();

        public ITransformFactory TransformFactory { get; }=new TransformFactory();

        public ISolidUtils SolidUtils { get; }=new SolidUtils();

        public IPlaneFactory PlaneFactory { get; }=new PlaneFactory();

        public IDirectShapeFactory DirectShapeFactory { get; set; } = new DirectShapeFactory();

        public ITessellatedFaceFactory TessellatedFaceFactory { get; set; }
                                     = new TessellatedFaceFactory();

        /// <summary>
        /// One builder instance is created per factory and handed to every caller of this property
        /// until it is replaced through the setter.
        /// </summary>
        public ITessellatedShapeBuilder TessellatedShapeBuilder { get; set; }
                                       = new TessellatedShapeBuilder();

        public IGeometryObjectFactory GeometryObjectFactory { get; set; } = new GeometryObjectFactory();

        public ISolidOptionsFactory SolidOptionsFactory { get; } = new SolidOptionsFactory();

        public GeometryFactory(IRevitDocument document)
        {
            if (document == null) throw new ArgumentNullException(nameof(document));
            SpatialElementGeometryCalculator = new SpatialElementGeometryCalculator(document);

        }
    }
}

/*
 * Wraps a host direct-shape element so its geometry can be replaced or extended using this layer's
 * geometry wrappers. Both list methods reject null and then go through one shared helper. The
 * helper unwraps each item to its host geometry object and calls the host method once with the
 * whole list. The builder overload turns the builder's output into a list through the given object
 * factory, then reuses the list overload.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Galmeria.Extensions;
using Galmeria.RBim.RPlatform.Geometry;
using Galmeria.RBim.RPlatform.General;
using Galmeria.RPlatform.Realization.General;

namespace Galmeria.RPlatform.Realization.Geometry
{
    internal sealed class DirectShape:RevitElement,IDirectShape
    {
        /// <summary>
        /// Typed reference to the same host object handed to the base constructor, used for the
        /// direct-shape calls.
        /// </summary>
        private Autodesk.Revit.DB.DirectShape RevitShape { get; }

        public DirectShape(Autodesk.Revit.DB.DirectShape revitShape) : base(revitShape)
        {
            RevitShape = revitShape;    
        }

        public void AppendShape(IReadOnlyList<IGeometryObject> geometryObjects)
        {
            if (geometryObjects == null) throw new System.ArgumentNullException(nameof(geometryObjects));

            DoAction(objects => RevitShape.AppendShape(objects) , geometryObjects);
        }

        public void SetShape(IReadOnlyList<IGeometryObject> geometryObjects)
        {
            if (geometryObjects == null) throw new System.ArgumentNullException(nameof(geometryObjects));
            DoAction(objects => RevitShape.SetShape(objects) , geometryObjects);
        }

        public void SetShape(ITessellatedShapeBuilder shapeBuilder, IGeometryObjectFactory geometryObjectFactory)
        {
            if (shapeBuilder == null) throw new System.ArgumentNullException(nameof(shapeBuilder));
            // The builder's objects are turned into a list so the list overload can check and
            // unwrap them; if the builder yields nothing, the shape is left unchanged.
            SetShape(shapeBuilder.GetGeometricalObjects(geometryObjectFactory).ToList());
        }

        private void DoAction(
            System.Action<IList<Autodesk.Revit.DB.GeometryObject>> action,
            IReadOnlyList<IGeometryObject> geometryObjects)
        {
            // OfType keeps only this layer's GeometryObject wrappers and drops nulls and other
            // implementations. For example, a list of three with one null yields two host objects.
            var revitObjects =geometryObjects.OfType<GeometryObject>()
                                             .Select(o=>o.RevitObject).ToList();

            // The action runs once on the whole list, so an empty list
            // means the host is never called.
            if (revitObjects.Count > 0) {
                action(revitObjects);
            }

            
        }

        
    }
}

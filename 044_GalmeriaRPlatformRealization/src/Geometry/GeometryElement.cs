/*
 * Presents a host geometry element as a sequence of the platform's geometry objects. Enumeration
 * is lazy: each non-null host object is wrapped in a plain GeometryObject, then passed through a
 * fresh GeometryObjectFactory, which returns the most specific wrapper.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Galmeria.RBim.RPlatform.Geometry;

namespace Galmeria.RPlatform.Realization.Geometry
{
    internal sealed class GeometryElement : IGeometryElement, IEnumerable<IGeometryObject>
    {
        private Autodesk.Revit.DB.GeometryElement RevitGeometryElement { get; }

        public GeometryElement(Autodesk.Revit.DB.GeometryElement revitGeometryElement)
        {
            if (revitGeometryElement == null) throw new ArgumentNullException(nameof(revitGeometryElement));
            RevitGeometryElement = revitGeometryElement;
        }

        IEnumerator<IGeometryObject> IEnumerable<IGeometryObject>.GetEnumerator() => GetEnumerator();
        private IEnumerator<IGeometryObject> GetEnumerator()
        {
            var geometryObjectFactory = new GeometryObjectFactory();
            foreach (var geometryObject in RevitGeometryElement)
            {
                // The plain wrapper is needed because the factory accepts an IGeometryObject and
                // casts it back to GeometryObject to reach the host object.
                if (geometryObject != null) yield return geometryObjectFactory.Get(new GeometryObject(geometryObject));
            }
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}

/*
 * Exposes the objects of a Revit geometry element as a sequence of platform geometry proxies. Each
 * enumeration starts a fresh Revit enumerator and skips null entries. Each remaining object goes
 * through GeometryObjectFactory, which picks the concrete proxy type from the Revit object's
 * runtime type.
 */
using System.Collections;
using System.Collections.Generic;
using Galmeria.RBim.RPlatform.Geometry;
using Argument = Guard.ThrowIf.Argument;
using RevitGeometryElement = Autodesk.Revit.DB.GeometryElement;
using RevitGeometryObject = Autodesk.Revit.DB.GeometryObject;

namespace Galmeria.RPlatform.Realization.Geometry
{
    /// <summary>
    ///     Прокси для Revit GeometryElement
    /// </summary>
    internal sealed class GeometryElement : IGeometryElement
    {
        public GeometryElement(RevitGeometryElement revitGeometryElement)
        {
            Argument.IsNull(revitGeometryElement, nameof(revitGeometryElement));
            RevitGeometryElement = revitGeometryElement;
        }

        /// <summary>
        ///     Прокси для Revit GeometryElement
        /// </summary>
        private RevitGeometryElement RevitGeometryElement { get; }

        IEnumerator<IGeometryObject> IEnumerable<IGeometryObject>.GetEnumerator()
        {
            return GetEnumerator();
        }

        private IEnumerator<IGeometryObject> GetEnumerator()
        {
            // A new factory is made for each enumeration. The plain GeometryObject wrapper only
            // carries the Revit object into Get.
            var factory = new GeometryObjectFactory();
            var enumerator = RevitGeometryElement.GetEnumerator();
            while (enumerator.MoveNext())
            {
                RevitGeometryObject geometryObject = enumerator.Current;
                if (geometryObject != null)
                    yield return factory.Get(new GeometryObject(geometryObject));
            }
            // Runs only after the last object has been yielded, once MoveNext returns false.
            enumerator.Dispose();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}

/*
 * Base proxy that holds one Revit geometry object and makes equality follow it. Two proxies are
 * equal and hash alike when their wrapped Revit objects are, whichever proxy subclass holds them.
 */
using Galmeria.RBim.RPlatform.Geometry;
using Argument = Guard.ThrowIf.Argument;
using RevitGeometryObject = Autodesk.Revit.DB.GeometryObject;

namespace Galmeria.RPlatform.Realization.Geometry
{
    /// <summary>
    ///     Прокси для Revit GeometryObject
    /// </summary>
    internal class GeometryObject : IGeometryObject
    {
        /// <summary>
        ///     Конструктор прокси
        /// </summary>
        /// <param name="revitObject">Прокси для Revit GeometryObject</param>
        internal GeometryObject(RevitGeometryObject revitObject)
        {
            Argument.IsNull(revitObject, nameof(revitObject));
            RevitObject = revitObject;
        }

        /// <summary>
        ///     Прокси для Revit GeometryObject
        /// </summary>
        public RevitGeometryObject RevitObject { get; }

        public override int GetHashCode()
        {
            return RevitObject.GetHashCode();
        }

        public bool Equals(IGeometryObject other)
        {
            // Casts other to GeometryObject, so an IGeometryObject from another implementation
            // throws InvalidCastException instead of returning false.
            return other != null && RevitObject.Equals(((GeometryObject) other).RevitObject);
        }

        public override bool Equals(object obj)
        {
            // Null and values that are not IGeometryObject give false.
            return obj is IGeometryObject other && Equals(other);
        }
    }
}

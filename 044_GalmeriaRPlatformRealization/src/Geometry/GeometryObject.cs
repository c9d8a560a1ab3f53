/*
 * Base wrapper that pairs a platform geometry object with its host object; the face, mesh and
 * instance wrappers pass their host object up to it. Equality and hashing both delegate to the
 * host object, so two wrappers around the same host object compare equal and hash alike.
 */
using System;
using Galmeria.RBim.RPlatform.General;
using Galmeria.RBim.RPlatform.Geometry;
using Galmeria.RPlatform.Realization.General;

namespace Galmeria.RPlatform.Realization.Geometry
{
    internal class GeometryObject:IGeometryObject
    {
        public Autodesk.Revit.DB.GeometryObject RevitObject { get;  }

        internal GeometryObject(Autodesk.Revit.DB.GeometryObject revitObject)
        {
            if (revitObject == null) throw new ArgumentNullException(nameof(revitObject));
            RevitObject = revitObject;
        }
        public override int GetHashCode()
        {
            return RevitObject.GetHashCode();
        }

        public bool Equals(IGeometryObject other)
        {
            // The cast throws InvalidCastException if other is an IGeometryObject that does not
            // derive from this class.
            return other != null && RevitObject.Equals(((GeometryObject)other).RevitObject);
        }

        public override bool Equals(object obj)
        {
            var other = obj as IGeometryObject;
            return other != null && Equals(other);
        }

        /// <summary>
        /// Category of the graphics style the object is drawn with; Invalid when it has none.
        /// </summary>
        public RevitElementId GetGraphicStyleCategory(IRevitDocument document)
        {
            Guard.ThrowIf.Argument.IsNull(document, nameof(document));

            // The as-cast yields null when the style id does not resolve to a GraphicsStyle, and
            // that case also returns Invalid.
            var style = ((RevitDocument)document).Document.GetElement(RevitObject.GraphicsStyleId) as Autodesk.Revit.DB.GraphicsStyle;
            return style?.GraphicsStyleCategory == null ? RevitElementId.Invalid : new RevitElementId(style.GraphicsStyleCategory.Id.IntegerValue);
        }

    }
}

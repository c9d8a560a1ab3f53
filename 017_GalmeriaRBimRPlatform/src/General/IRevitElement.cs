/*
 * Defines the common element surface: identity, category, parameters, bounding box and geometry.
 * It also covers spatial queries for contained or intersecting elements, and storage entities
 * keyed by schema. Families, symbols, instances, views, materials and groups all extend it.
 */
using Galmeria.Geometry.Objects;
using System.Collections.Generic;
using System;
using Galmeria.RBim.RPlatform.Geometry;

namespace Galmeria.RBim.RPlatform.General {
    
    public interface IRevitElement : IEquatable<IRevitElement> {
        IRevitDocument Document { get; }
        RevitElementId Id { get; }
        string UniqueId { get; }
        string Name { get; set; }
        RevitElementId CategoryId { get; }
        string CategoryName { get; }
        /// <summary>
        /// There are three parameter lookups: by shared-parameter Guid, by an id such as an
        /// IBuiltInParameters entry, or by name.
        /// </summary>
        IRevitElementParameter GetParameter(Guid guid);
        IRevitElementParameter GetParameter(RevitElementId id);
        IRevitElementParameter GetParameter(string name);
        /// <summary>
        /// Sets a Guid-identified parameter to a double; the errorMessage is passed along with the
        /// value.
        /// </summary>
        void SetParameter(Guid parameterGuid, string errorMessage, double value);
        IEnumerable<IRevitElementParameter> Parameters { get; }
        BoundingBox3D  BoundingBox { get; }
        IEnumerable<IRevitElement> GetElementsInside();
        IEnumerable<IRevitElement> GetIntersectingElements(IRevitDocument document);

        /// <summary>
        /// Narrows the results both by element types, for example from IElementTypeObjects, and by
        /// category ids.
        /// </summary>
        IEnumerable<IRevitElement> GetBoundingBoxIntersectingElements(IRevitDocument document,
            IEnumerable<Type> matchingTypes, IEnumerable<RevitElementId> matchingCategories);

        IEnumerable<IRevitElement> GetElementsInside(IEnumerable<RevitElementId> categories);

        /// <summary>
        /// GetEntity reads the entity for a schema, and SetEntity writes one, such as an entity
        /// from IRevitSchema.CreateEntity.
        /// </summary>
        IRevitEntity GetEntity(IRevitSchema schema);
        void SetEntity(IRevitEntity entity);
        IRevitLocation Location { get; }
        IEnumerable<IGeometryObject> GetGeometry();
        IGeometryObject GetGeometryObjectFromReference(IElementReference reference);
        /// <summary>
        /// Returns a read-only indexed list, unlike the plain Parameters sequence.
        /// </summary>
        IReadOnlyList<IRevitElementParameter> GetOrderedParameters();
    }
}

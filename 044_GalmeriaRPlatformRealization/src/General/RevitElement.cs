/*
 * Wraps a Revit Element behind IRevitElement. The id and the document wrapper are captured once in
 * the constructor; all other members read the live element on each access. Parameters, locations,
 * geometry, entities and related elements come back as new wrapper objects every time. Geometry is
 * converted through the owning document's geometry factory. Equality and hashing rest only on the
 * integer element id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Galmeria.Geometry.Objects;
using Galmeria.RBim.RPlatform.General;
using Galmeria.RBim.RPlatform.Geometry;
using Galmeria.RBim.RPlatform.Resources;
using Galmeria.RPlatform.Realization.Extensions;
using Galmeria.RPlatform.Realization.Geometry;
using GeometryObject = Autodesk.Revit.DB.GeometryObject;

namespace Galmeria.RPlatform.Realization.General
{
    public class RevitElement : IRevitElement, IEquatable<IRevitElement>
    {
        private ParameterMap _parameterMap;

        public RevitElement(Element element)
        {
            Guard.ThrowIf.Argument.IsNull(element, nameof(element));

            Element = element;
            // The id is copied as an integer at construction, so later Id, Equals and GetHashCode
            // calls do not touch the Revit element.
            Id = new RevitElementId(Element.Id.IntegerValue);
            // A new document wrapper is made for every element wrapper.
            Document = new RevitDocument(element.Document);
        }

        private ParameterMap ParametersMap => _parameterMap ?? (_parameterMap = Element.ParametersMap);

        internal Element Element { get; }

        public IRevitDocument Document { get; }

        /// <inheritdoc />
        public RevitElementId Id { get; }

        /// <inheritdoc />
        public string UniqueId => Element.UniqueId;

        /// <inheritdoc />
        public string Name
        {
            get { return Element.Name; }
            set { Element.Name = value; }
        }

        /// <inheritdoc />
        public string CategoryName => Element.Category?.Name;

        /// <inheritdoc />
        public IReadOnlyList<IRevitElementParameter> GetOrderedParameters()
        {
            // Materialized into a list, so the wrappers are built once, in Revit's parameter
            // order.
            return Element.GetOrderedParameters().Select(parameter => new RevitElementParameter(parameter)).ToList();
        }

        /// <inheritdoc />
        public IRevitElementParameter GetParameter(Guid guid)
        {
            var parameter = Element.get_Parameter(guid);
            return parameter == null ? null : new RevitElementParameter(parameter);
        }

        /// <inheritdoc />
        public IRevitElementParameter GetParameter(RevitElementId id)
        {
            // The element id is converted to a built-in parameter before the lookup; a missing
            // parameter yields null rather than an exception.
            var parameter = Element.get_Parameter(id.ToBuildInParameter());
            return parameter == null ? null : new RevitElementParameter(parameter);
        }

        /// <inheritdoc />
        public IRevitElementParameter GetParameter(string name)
        {
            // Lookup by display name; as with the other overloads, null means no such parameter.
            var parameter = Element.LookupParameter(name);
            return parameter == null ? null : new RevitElementParameter(parameter);
        }

        /// <inheritdoc />
        public void SetParameter(Guid parameterGuid, string errorMessage, double value)
        {
            Guard.ThrowIf.Argument.IsNull(errorMessage, nameof(errorMessage));

            var parameter = Element.get_Parameter(parameterGuid);
            // A missing parameter does not throw. The user is shown a task dialog with the
            // caller's message, and the value is not written.
            if (parameter == null)
            {
                Document.Application.ShowTaskDialog(Strings.Ошибка, errorMessage);
                return;
            }

            parameter.Set(value);
        }

        public IEnumerable<IRevitElementParameter> Parameters
        {
            get
            {
                // Lazy iterator: wrappers are created one at a time as the caller enumerates.
                foreach (Parameter parameter in Element.Parameters)
                    yield return new RevitElementParameter(parameter);
            }
        }

        /// <inheritdoc />
        public BoundingBox3D BoundingBox
        {
            get
            {
                // Passing null asks for the model bounding box rather than one tied to a view.
                // Elements without a box give null, not an empty box.
                var box = Element.get_BoundingBox(null);
                return box == null ? null : new BoundingBox3D(box.Max.ToPosition3D(), box.Min.ToPosition3D());
            }
        }

        public IEnumerable<IRevitElement> GetElementsInside()
        {
            // Each found element is fetched again by id from this element's document before
            // wrapping.
            return Element.GetElementsInside(Element.Document).Select(e => new RevitElement(Element.Document.GetElement(e.Id)));
        }

        /// <inheritdoc />
        public IEnumerable<IRevitElement> GetElementsInside(IEnumerable<RevitElementId> categories)
        {
            Guard.ThrowIf.Argument.IsNull(categories, nameof(categories));

            // Each category id is cast directly to BuiltInCategory, so the ids must be built-in
            // category values.
            return Element
                .GetElementsInside(Element.Document, categories.Select(id => (BuiltInCategory) id.Id))
                .Select(e => new RevitElement(Element.Document.GetElement(e.Id)));
        }

        public IEnumerable<IRevitElement> GetIntersectingElements(IRevitDocument document)
        {
            // The document must be a RevitDocument wrapper, because its Revit document is read
            // through a cast.
            return Element.GetIntersectingElements(((RevitDocument) document).Document).Select(e => new RevitElement(e));
        }

        /// <inheritdoc />
        public IEnumerable<IRevitElement> GetBoundingBoxIntersectingElements(IRevitDocument document,
            IEnumerable<Type> matchingTypes, IEnumerable<RevitElementId> matchingCategories)
        {
            Guard.ThrowIf.Argument.IsNull(document, nameof(document));
            Guard.ThrowIf.Argument.IsNull(matchingTypes, nameof(matchingTypes));
            Guard.ThrowIf.Argument.IsNull(matchingCategories, nameof(matchingCategories));

            var categories = matchingCategories.Select(id => (BuiltInCategory) id.Id);

            return Element
                .GetBoundingBoxIntersectingElements(((RevitDocument) document).Document, matchingTypes, categories)
                .Select(e => new RevitElement(e));
        }

        /// <inheritdoc />
        public bool Equals(IRevitElement other)
        {
            // Two wrappers are equal when their integer ids match, whichever document either came
            // from.
            return other != null && Id.Equals(other.Id);
        }

        /// <summary>
        ///     Проверяет объекты на равенство
        /// </summary>
        public override bool Equals(object obj)
        {
            return (obj is IRevitElement element) && Equals(element);
        }

        /// <summary>
        ///     Вычисляет хэш код для объекта
        /// </summary>
        public override int GetHashCode()
        {
            // Hashes the same id that Equals compares, so equal wrappers always share a hash code.
            return Id.GetHashCode();
        }

        /// <summary>
        ///     Возвращает строку
        /// </summary>
        public override string ToString()
        {
            return Element.Name;
        }

        /// <inheritdoc />
        public IRevitEntity GetEntity(IRevitSchema schema)
        {
            return new RevitEntity(Element.GetEntity(((RevitSchema) schema).Schema));
        }

        /// <inheritdoc />
        public void SetEntity(IRevitEntity entity)
        {
            Element.SetEntity(((RevitEntity) entity).Entity);
        }

        /// <summary>
        ///     Идентификатор категории
        /// </summary>
        public RevitElementId CategoryId => Element.Category != null ? new RevitElementId(Element.Category.Id.IntegerValue) : RevitElementId.Invalid;

        /// <inheritdoc />
        public IRevitLocation Location
        {
            get
            {
                // Only point and curve locations are mapped; any other location kind, or no
                // location, gives null.
                var location = Element.Location;
                if (location is LocationPoint pLoc) return new RevitLocationPoint(pLoc);
                if (location is LocationCurve cLoc) return new RevitLocationCurve(cLoc);

                return null;
            }
        }

        /// <inheritdoc />
        public IEnumerable<IGeometryObject> GetGeometry()
        {
            var element = Element;
            // References are computed so the returned geometry can later serve as placement or
            // dimension references, at the finest detail level.
            var options = new Options {ComputeReferences = true, DetailLevel = ViewDetailLevel.Fine};
            var geometry = element.get_Geometry(options);

            // An element without geometry yields an empty sequence.
            if (geometry == null)
                yield break;

            // Each top-level object of the element's geometry is converted separately through the
            // document's factory.
            foreach (var geometryObject in geometry)
                yield return GetGeometry(geometryObject);
        }

        /// <inheritdoc />
        public IGeometryObject GetGeometryObjectFromReference(IElementReference reference)
        {
            // The reference must be an ElementReference; the Revit object it points to is
            // converted like any other geometry.
            return GetGeometry(Element.GetGeometryObjectFromReference(((ElementReference) reference).Reference));
        }

        private IGeometryObject GetGeometry(GeometryObject geometryObject)
        {
            // The raw object is wrapped first, and the owning document's factory chooses the
            // concrete geometry wrapper for it.
            return Document.GeometryFactory.GeometryObjectFactory.Get(new Geometry.GeometryObject(geometryObject));
        }
    }
}

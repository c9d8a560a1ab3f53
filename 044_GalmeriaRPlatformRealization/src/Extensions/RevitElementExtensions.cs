/*
 * Spatial queries on Revit elements. A centre point comes from the model bounding box; containment
 * search uses the first solid with positive volume; and intersection search first narrows
 * candidates by bounding box, then applies class, category or element-geometry filters. All
 * searches skip element types.
 */
#region Usings

using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

#endregion

namespace Galmeria.RPlatform.Realization.Extensions
{
    /// <summary>
    /// Содержит методы расширения для класса <see cref="Element"/>.
    /// </summary>
    public static class RevitElementExtensions
    {
        #region methods

        /// <summary>
        /// Возвращает центр элемента.
        /// </summary>
        /// <param name="element">элемент Revit.</param>
        /// <returns>точка.</returns>
        public static XYZ GetElementCenter(this Element element)
        {
            Guard.ThrowIf.Argument.IsNull(element, nameof(element));

            // A null view asks for the model bounding box rather than the box in a particular
            // view.
            var boundingBoxXyz = element.get_BoundingBox(null);
            if (boundingBoxXyz == null)
            {
                // An element without a bounding box gives the origin, so the result can't be told
                // apart from a real centre at (0,0,0).
                return new XYZ();
            }
            // This is the midpoint of the box corners; for example, Min (0,0,0) and Max (2,4,6)
            // give (1,2,3).
            return (boundingBoxXyz.Max + boundingBoxXyz.Min) * 0.5;
        }

        /// <summary>
        /// Метод получения элементов внутри элемента.
        /// </summary>
        /// <param name="element">текущий элемент.</param>
        /// <param name="document">документ Revit.</param>
        public static IEnumerable<Element> GetElementsInside(this Element element, Document document)
        {
            Guard.ThrowIf.Argument.IsNull(element, nameof(element));
            Guard.ThrowIf.Argument.IsNull(document, nameof(document));

            // Without a solid that has volume there is nothing to test against, so an empty
            // sequence is returned instead of running a collector.
            var solid = element.GetFirstSolidWithVolume(document);
            if (solid == null)
                return Enumerable.Empty<Element>();

            var collector = new FilteredElementCollector(document);
            collector.WhereElementIsNotElementType();
            // Elements are kept only when their geometry intersects the solid.
            collector.WherePasses(new ElementIntersectsSolidFilter(solid));
            // ToElements runs the query at once, so the result is a fixed list rather than a live
            // collector.
            return collector.ToElements();
        }

        /// <summary>
        /// Метод получения элементов внутри элемента.
        /// </summary>
        /// <param name="element">текущий элемент.</param>
        /// <param name="document">документ Revit.</param>
        /// <param name="elementsCategories">категории искомых элементов.</param>
        public static IEnumerable<Element> GetElementsInside(this Element element, Document document, IEnumerable<BuiltInCategory> elementsCategories)
        {
            Guard.ThrowIf.Argument.IsNull(element, nameof(element));
            Guard.ThrowIf.Argument.IsNull(document, nameof(document));
            Guard.ThrowIf.Argument.IsNull(elementsCategories, nameof(elementsCategories));

            var solid = element.GetFirstSolidWithVolume(document);
            if (solid == null)
                return Enumerable.Empty<Element>();

            var collector = new FilteredElementCollector(document);
            collector.WhereElementIsNotElementType();
            // The categories are combined with OR, so an element passes if it belongs to any one
            // of the given categories.
            var filter = new LogicalOrFilter(elementsCategories.Select(ec => new ElementCategoryFilter(ec)).ToList<ElementFilter>());
            collector.WherePasses(filter);
            // The category filter is added before the solid filter, so the geometry test runs only
            // on elements of the wanted categories.
            collector.WherePasses(new ElementIntersectsSolidFilter(solid));
            return collector.ToElements();
        }

        /// <summary>
        /// Returns the first solid with volume; solids nested inside geometry instances (family
        /// instances) are looked at too.
        /// </summary>
        private static Solid GetFirstSolidWithVolume(this Element element, Document document)
        {
            // These are default geometry options, so the geometry returned follows Revit's default
            // detail level and view settings.
            var geometryOption = document.Application.Create.NewGeometryOptions();
            // Geometry instances, as in family instances, are expanded one level into their
            // instance geometry. The Volume > 0 test skips empty solids that carry no volume.
            return element.get_Geometry(geometryOption)
                .SelectMany(o => o is GeometryInstance instance ? instance.GetInstanceGeometry() : (IEnumerable<GeometryObject>) new[] { o })
                .OfType<Solid>().FirstOrDefault(s => s.Volume > 0);
        }

        /// <summary>
        /// Возвращает элементы, габариты которых пересекают габариты текущего элемента.
        /// </summary>
        /// <param name="element">текущий элемент.</param>
        /// <param name="document">документ Revit.</param>
        /// <param name="typeList">типы элементов.</param>
        /// <param name="categories">категории.</param>
        public static IEnumerable<Element> GetBoundingBoxIntersectingElements(this Element element, Document document, IEnumerable<System.Type> typeList, IEnumerable<BuiltInCategory> categories)
        {
            Guard.ThrowIf.Argument.IsNull(element, nameof(element));
            Guard.ThrowIf.Argument.IsNull(document, nameof(document));
            Guard.ThrowIf.Argument.IsNull(categories, nameof(categories));
            Guard.ThrowIf.Argument.IsNull(typeList, nameof(typeList));

            // The element's own id is listed so that it can be excluded, because its bounding box
            // always meets itself.
            var elementIdSources = new List<ElementId> { element.Id };
            var multiFilter = new ElementMulticlassFilter(typeList.ToList());
            var multiCategoryFilter = new ElementMulticategoryFilter(categories.ToList());
            // An element passes if it matches either one of the listed classes or one of the
            // listed categories.
            var orFilter = new LogicalOrFilter(multiFilter, multiCategoryFilter);

            var collector = new FilteredElementCollector(document);
            collector.WhereElementIsNotElementType();
            var bb = element.get_BoundingBox(null);
            // The outline is built from the model bounding box, so candidates are narrowed by box
            // overlap before the class and category filter runs.
            collector.WherePasses(new BoundingBoxIntersectsFilter(new Outline(bb.Min, bb.Max)));
            collector.WherePasses(orFilter);
            collector.Excluding(elementIdSources);

            // The collector itself is returned, so the query runs each time the caller enumerates
            // the result.
            return collector;
        }

        public static IEnumerable<Element> GetIntersectingElements(this Element element, Document document)
        {
            Guard.ThrowIf.Argument.IsNull(element, nameof(element));
            Guard.ThrowIf.Argument.IsNull(document, nameof(document));

            var collector = new FilteredElementCollector(document);
            collector.WhereElementIsNotElementType();

            var bb = element.get_BoundingBox(null);
            // The bounding-box filter comes first so that the costly geometric intersection test
            // runs only on nearby elements.
            collector.WherePasses(new BoundingBoxIntersectsFilter(new Outline(bb.Min, bb.Max)));
            // This compares actual element geometry with the element's geometry, so box overlap
            // alone is not enough to pass.
            collector.WherePasses(new ElementIntersectsElementFilter(element));
            return collector;
        }
        
        #endregion

    }
}

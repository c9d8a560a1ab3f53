// Stand-in for Autodesk Revit's RevitAPI.dll (Revit cannot run here): element filters and the collector,
// run over the elements the stand-in document holds. Geometric filters need Revit and throw.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public abstract class ElementFilter
    {
        internal abstract bool Passes(Element element);
    }

    public abstract class ElementQuickFilter : ElementFilter
    {
    }

    public abstract class ElementSlowFilter : ElementFilter
    {
    }

    public abstract class ElementLogicalFilter : ElementFilter
    {
    }

    public class ElementCategoryFilter : ElementQuickFilter
    {
        private readonly ElementId _categoryId;

        public ElementCategoryFilter(BuiltInCategory category)
        {
            _categoryId = new ElementId(category);
        }

        internal override bool Passes(Element element) => element.Category != null && element.Category.Id == _categoryId;
    }

    public class ElementMulticategoryFilter : ElementQuickFilter
    {
        private readonly HashSet<int> _categories;

        public ElementMulticategoryFilter(ICollection<BuiltInCategory> categories)
        {
            _categories = new HashSet<int>(categories.Select(c => (int)c));
        }

        internal override bool Passes(Element element) => element.Category != null && _categories.Contains(element.Category.Id.IntegerValue);
    }

    public class ElementMulticlassFilter : ElementQuickFilter
    {
        private readonly IList<Type> _types;

        public ElementMulticlassFilter(IList<Type> typeList)
        {
            _types = typeList;
        }

        internal override bool Passes(Element element) => _types.Any(t => t.IsInstanceOfType(element));
    }

    public class ExtensibleStorageFilter : ElementQuickFilter
    {
        private readonly Guid _schemaId;

        public ExtensibleStorageFilter(Guid schemaGuid)
        {
            _schemaId = schemaGuid;
        }

        internal override bool Passes(Element element) => element.HasEntity(_schemaId);
    }

    public class FamilyInstanceFilter : ElementSlowFilter
    {
        private readonly ElementId _familySymbolId;

        public FamilyInstanceFilter(Document document, ElementId familySymbolId)
        {
            _familySymbolId = familySymbolId;
        }

        internal override bool Passes(Element element) => element is FamilyInstance instance && instance.Symbol?.Id == _familySymbolId;
    }

    public class BoundingBoxIntersectsFilter : ElementQuickFilter
    {
        private readonly Outline _outline;

        public BoundingBoxIntersectsFilter(Outline outline)
        {
            _outline = outline;
        }

        internal override bool Passes(Element element)
        {
            var box = element.BoundingBox;
            return box != null
                && box.Min.X <= _outline.Max.X && box.Max.X >= _outline.Min.X
                && box.Min.Y <= _outline.Max.Y && box.Max.Y >= _outline.Min.Y
                && box.Min.Z <= _outline.Max.Z && box.Max.Z >= _outline.Min.Z;
        }
    }

    public class ElementIntersectsElementFilter : ElementSlowFilter
    {
        public ElementIntersectsElementFilter(Element element)
        {
        }

        internal override bool Passes(Element element) => throw StandIn.NotAvailable("ElementIntersectsElementFilter");
    }

    public class ElementIntersectsSolidFilter : ElementSlowFilter
    {
        public ElementIntersectsSolidFilter(Solid solid)
        {
        }

        internal override bool Passes(Element element) => throw StandIn.NotAvailable("ElementIntersectsSolidFilter");
    }

    public class LogicalOrFilter : ElementLogicalFilter
    {
        private readonly IList<ElementFilter> _filters;

        public LogicalOrFilter(ElementFilter filter1, ElementFilter filter2) : this(new List<ElementFilter> { filter1, filter2 })
        {
        }

        public LogicalOrFilter(IList<ElementFilter> filters)
        {
            _filters = filters;
        }

        internal override bool Passes(Element element) => _filters.Any(f => f.Passes(element));
    }

    /// <summary>Narrows itself on every call, as Revit's collector does.</summary>
    public class FilteredElementCollector : IEnumerable<Element>
    {
        private IEnumerable<Element> _elements;

        public FilteredElementCollector(Document document)
        {
            _elements = document.Elements.ToList();
        }

        public FilteredElementCollector(Document document, ElementId viewId)
        {
            // Every model element counts as visible in every view of the stand-in.
            _elements = document.Elements.Where(e => !(e is ElementType)).ToList();
        }

        public FilteredElementCollector WhereElementIsElementType() => Narrow(e => e is ElementType);

        public FilteredElementCollector WhereElementIsNotElementType() => Narrow(e => !(e is ElementType));

        public FilteredElementCollector OfClass(Type type) => Narrow(type.IsInstanceOfType);

        public FilteredElementCollector OfCategoryId(ElementId categoryId) => Narrow(e => e.Category != null && e.Category.Id == categoryId);

        public FilteredElementCollector WherePasses(ElementFilter filter) => Narrow(filter.Passes);

        public FilteredElementCollector Excluding(ICollection<ElementId> idsToExclude) => Narrow(e => !idsToExclude.Contains(e.Id));

        /// <summary>
        /// Revit throws when a collector with no filter applied is enumerated or turned into a
        /// list, but this stub lists all its elements instead.
        /// </summary>
        public IList<Element> ToElements() => _elements.ToList();

        public IEnumerator<Element> GetEnumerator() => _elements.GetEnumerator();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();

        private FilteredElementCollector Narrow(Func<Element, bool> predicate)
        {
            _elements = _elements.Where(predicate).ToList();
            return this;
        }
    }
}

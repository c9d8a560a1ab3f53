/*
 * Answers element queries against one Revit document and returns Galmeria wrappers instead of raw
 * Revit objects. Every method starts a fresh FilteredElementCollector on the stored document,
 * narrows it with Revit filters or LINQ type checks, and maps each hit to a wrapper such as
 * RevitElement or RevitFamilyInstance. Methods that return a LINQ chain over the collector run
 * lazily, so the document is read only when the caller enumerates the result. Methods that call
 * ToElements read the document at call time and defer only the wrapping. The two single-result
 * lookups differ on a miss: the one ending in First throws, and the one ending in FirstOrDefault
 * returns null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Galmeria.RBim.RPlatform.General;
using Galmeria.RBim.RPlatform.Types.Architecture;
using Galmeria.RBim.RPlatform.Types.Mechanical;
using Galmeria.RPlatform.Realization.Extensions;
using Galmeria.RPlatform.Realization.Types.Architecture;
using Galmeria.RPlatform.Realization.Types.Mechanical;
using FamilyInstance = Autodesk.Revit.DB.FamilyInstance;

namespace Galmeria.RPlatform.Realization.General
{
    internal sealed class RevitFilter : IRevitFilter
    {
        private readonly Document _document;


        public RevitFilter(Document document)
        {
            Guard.ThrowIf.Argument.IsNull(document, nameof(document));

            _document = document;
        }


        public IEnumerable<T> FilteredElements<T>(ITypedRevitElementFactory<T> factory) where T : ITypedRevitElement
        {
            // Each non-type element is wrapped as a RevitElement before the factory sees it, so
            // IsSuitable judges wrappers and Create is called only for the ones it accepts;
            // nothing runs until enumeration.
            return new FilteredElementCollector(_document)
                .WhereElementIsNotElementType()
                .Select(element => new RevitElement(element))
                .Where(factory.IsSuitable)
                .Select(factory.Create);
        }


        public IEnumerable<IRevitFamilyInstance> FamilyInstances()
        {
            return new FilteredElementCollector(_document)
                .WhereElementIsNotElementType()
                .OfType<FamilyInstance>()
                .Select(fi => new RevitFamilyInstance(fi));
        }


        public IEnumerable<IRevitFamilyInstance> FamilyInstances(IRevitFamilySymbol familySymbol)
        {
            Guard.ThrowIf.Argument.IsNull(familySymbol, nameof(familySymbol));

            var filteredElementCollector = new FilteredElementCollector(_document);
            filteredElementCollector.WhereElementIsNotElementType();
            // Narrows the collector in place to instances of the given symbol, converting its
            // Galmeria id to a Revit id first.
            filteredElementCollector.WherePasses(new FamilyInstanceFilter(_document, familySymbol.Id.ToRevitId()));

            return filteredElementCollector
                .OfType<FamilyInstance>()
                .Select(fi => new RevitFamilyInstance(fi));
        }


        public IEnumerable<IRevitFamilyInstance> FamilyInstances(RevitElementId categoryId)
        {
            Guard.ThrowIf.Argument.IsNull(categoryId, nameof(categoryId));

            var filteredElementCollector = new FilteredElementCollector(_document);
            filteredElementCollector.WhereElementIsNotElementType();
            // Revit narrows to the category first, and OfType then keeps only family instances, so
            // other elements of that category are dropped.
            filteredElementCollector.OfCategoryId(categoryId.ToRevitId());

            return filteredElementCollector
                .OfType<FamilyInstance>()
                .Select(fi => new RevitFamilyInstance(fi));
        }


        public IEnumerable<IRevitFamilySymbol> FamilySymbols()
        {
            return new FilteredElementCollector(_document)
                .WhereElementIsElementType()
                .OfClass(typeof(FamilySymbol))
                .Select(f => new RevitFamilySymbol((FamilySymbol)f));
        }


        public IEnumerable<IRevitFamily> Families()
        {
            var collector = new FilteredElementCollector(_document);

            return collector
                .OfClass(typeof(Family))
                .Select(f => new RevitFamily((Family)f));
        }


        public IRevitSharedParameterElement GetSharedParameterByGuid(string guid)
        {
            // Matches on the Guid's default string form (lowercase, hyphenated, no braces), so the
            // argument must be written the same way; a different form or no match makes First
            // throw InvalidOperationException.
            var sharedParameter = new FilteredElementCollector(_document).WhereElementIsNotElementType()
                .OfType<SharedParameterElement>().First(p => p.GuidValue.ToString() == guid);

            return new RevitSharedParameterElement(sharedParameter);
        }


        public IRevitElementType GetElementType(string familyName)
        {
            Guard.ThrowIf.Argument.IsNull(familyName, nameof(familyName));

            var collector = new FilteredElementCollector(_document);
            // All element types are loaded into memory; the family name test is an ordinal,
            // case-sensitive Equals, and a miss returns null rather than throwing.
            collector.OfClass(typeof(ElementType));

            return collector.ToElements()
                .Where(element => ((ElementType)element).FamilyName.Equals(familyName))
                .Select(element => new RevitElementType((ElementType)element))
                .FirstOrDefault();
        }


        public IEnumerable<IRevitElement> GetElementByCategory(RevitElementId categoryId)
        {
            Guard.ThrowIf.Argument.IsNull(categoryId, nameof(categoryId));

            var elementCollector = new FilteredElementCollector(_document);
            // No element-type filter is applied here, so both types and instances in the category
            // are returned; ToElements reads them when the method is called.
            elementCollector.OfCategoryId(categoryId.ToRevitId());

            return elementCollector.ToElements().Select(e => new RevitElement(e));
        }


        public IEnumerable<IRevitLevel> Levels()
        {
            var elementCollector = new FilteredElementCollector(_document);
            elementCollector.WhereElementIsNotElementType();

            return elementCollector.OfType<Level>().Select(level => new RevitLevel(level));
        }


        public IEnumerable<IRevitElement> GetElements(IEnumerable<RevitElementId> matchingCategories)
        {
            Guard.ThrowIf.Argument.IsNull(matchingCategories, nameof(matchingCategories));

            var elementCollector = new FilteredElementCollector(_document);
            var multicategoryFilter =
                new ElementMulticategoryFilter(
                    matchingCategories.Select(id => (BuiltInCategory)id.Id).ToList());

            elementCollector.WhereElementIsNotElementType();
            elementCollector.WherePasses(multicategoryFilter);

            return elementCollector.Select(e => new RevitElement(e));
        }


        public IEnumerable<IRevitFamilyInstance> GetViewElements(IRevitView view)
        {
            Guard.ThrowIf.Argument.IsNull(view, nameof(view));

            // Scoping the collector to the view id limits it to elements visible in that view;
            // OfType then drops anything that is not a family instance.
            var elementCollector = new FilteredElementCollector(_document, view.Id.ToRevitId());
            elementCollector.WhereElementIsNotElementType();

            return elementCollector
                .ToElements()
                .OfType<FamilyInstance>()
                .Select(e => new RevitFamilyInstance(e));
        }


        public IEnumerable<IRevitElement> GetElementsWithExtensibleData(Guid schemaId)
        {
            var extensibleStorageFilter = new ExtensibleStorageFilter(schemaId);
            var elementCollector = new FilteredElementCollector(_document);
            // Passes elements that hold an entity of the given schema; element types are included
            // because no type filter is set.
            elementCollector.WherePasses(extensibleStorageFilter);

            return elementCollector.ToElements().Select(e => new RevitElement(e));
        }


        public IEnumerable<IRoom> Rooms()
        {
            var elementCollector = new FilteredElementCollector(_document);
            elementCollector.WhereElementIsNotElementType();

            // Every non-type element is read into memory before OfType keeps the rooms, which are
            // wrapped in the platform's own Room type, named in full to avoid the clash with
            // Revit's.
            return elementCollector.ToElements().OfType<Autodesk.Revit.DB.Architecture.Room>()
                .Select(e => new Types.Architecture.Room(e));
        }


        public IEnumerable<ISpace> Spaces()
        {
            var elementCollector = new FilteredElementCollector(_document);
            elementCollector.WhereElementIsNotElementType();

            // Follows the same pattern as Rooms, keeping Revit spaces and wrapping them in the
            // platform's Space type.
            return elementCollector.ToElements().OfType<Autodesk.Revit.DB.Mechanical.Space>()
                .Select(e => new Types.Mechanical.Space(e));
        }
    }
}

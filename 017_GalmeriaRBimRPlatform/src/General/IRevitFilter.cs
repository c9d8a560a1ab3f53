/*
 * Serves as the query gateway reached through IRevitDocument.Filter. It collects family instances,
 * symbols, families, rooms, spaces and levels, and elements by category, view or storage schema.
 */
using System.Collections.Generic;
using Galmeria.RBim.RPlatform.Types.Architecture;
using Galmeria.RBim.RPlatform.Types.Mechanical;

namespace Galmeria.RBim.RPlatform.General {
    
    public interface IRevitFilter {
        /// <summary>
        /// This is the generic typed query: the factory offers IsSuitable to test an element and
        /// Create to wrap it as T.
        /// </summary>
        IEnumerable<T> FilteredElements<T>(ITypedRevitElementFactory<T> factory) where T : ITypedRevitElement;
        IEnumerable<IRevitFamilyInstance> FamilyInstances();
        /// <summary>
        /// These overloads narrow the instances to one symbol or to one category id.
        /// </summary>
        IEnumerable<IRevitFamilyInstance> FamilyInstances(IRevitFamilySymbol familySymbol);
        IEnumerable<IRevitFamilyInstance> FamilyInstances(RevitElementId categoryId);
        IEnumerable<IRevitFamilySymbol> FamilySymbols();
        IEnumerable<IRevitFamily> Families();
        IRevitElementType GetElementType(string familyName);
        /// <summary>
        /// Takes the shared-parameter Guid as a string, not as a System.Guid.
        /// </summary>
        IRevitSharedParameterElement GetSharedParameterByGuid(string guid);
        IEnumerable<IRevitElement> GetElementByCategory(RevitElementId categoryId);
        IEnumerable<IRevitFamilyInstance> GetViewElements(IRevitView view);

        /// <summary>
        /// The schema id here is the same kind of Guid as IRevitSchema.Guid.
        /// </summary>
        IEnumerable<IRevitElement> GetElementsWithExtensibleData(System.Guid schemaId);
        IEnumerable<IRoom> Rooms();
        IEnumerable<ISpace> Spaces();
        IEnumerable<IRevitLevel> Levels();
        IEnumerable<IRevitElement> GetElements(IEnumerable<RevitElementId> matchingCategories);
    }
}

/*
 * Gives a handle on an open project or family document. It looks up elements by id or by unique
 * id, with typed accessors for families, symbols, instances, views, materials and groups. It also
 * gives access to creation, filtering, transforms and geometry. Changes are bracketed by
 * ITransaction objects from CreateTransaction. IsProject and IsFamilyDocument tell the two
 * document kinds apart.
 */
using System;
using System.Collections.Generic;
using Galmeria.Geometry.Objects;
using Galmeria.RBim.RPlatform.Analysis;
using Galmeria.RBim.RPlatform.Geometry;
using Galmeria.RBim.RPlatform.Types.Architecture;
using Galmeria.RBim.RPlatform.Types.Mechanical;

namespace Galmeria.RBim.RPlatform.General {

    public interface IRevitDocument : IEquatable<IRevitDocument> {
        IRevitApplication Application { get; }
        IRevitProjectInfo ProjectInformation { get; }
        IRevitFamilyItemFactory FamilyItemFactory { get; }
        /// <summary>
        /// ITransaction is IDisposable, so the returned object can wrap Start and Commit or
        /// Rollback in a using block.
        /// </summary>
        ITransaction CreateTransaction(string name);
        void Save();
        /// <summary>
        /// save defaults to false when it is omitted.
        /// </summary>
        void Close(bool save = false);
        void Regenerate();
        IRevitView ActiveView { get; }
        IEnumerable<IRevitView> Views { get; }
        /// <summary>
        /// Takes a global point of the same kind as IElementReference.GlobalPoint.
        /// </summary>
        ISpace GetSpaceAtPoint(Position3D globalPoint);

        void Delete(RevitElementId id);
        bool IsElementExist(RevitElementId id);
        /// <summary>
        /// There are two lookups: one by RevitElementId here, and one by the string UniqueId of
        /// IRevitElement below.
        /// </summary>
        IRevitElement GetElement(RevitElementId id);
        IRevitElement GetElement(string uniqueId);
        /// <summary>
        /// The ids passed are category ids, as for IRevitFilter.GetElements.
        /// </summary>
        IEnumerable<IRevitElement> GetElements(IEnumerable<RevitElementId> matchingCategories);
        IRevitFamilySymbol GetFamilySymbol(RevitElementId id);
        /// <summary>
        /// GetAllFamilySymbols returns every match for a name as a sequence, while
        /// GetFamilySymbol(string) returns a single symbol.
        /// </summary>
        IEnumerable<IRevitFamilySymbol> GetAllFamilySymbols(string name);
        IRevitFamilySymbol GetFamilySymbol(string name);
        IRevitFamily GetFamily(RevitElementId id);
        IRevitFamily GetFamily(string name);
        /// <summary>
        /// IsFamilyInstance lets a caller test an id before it calls GetFamilyInstance.
        /// </summary>
        bool IsFamilyInstance(RevitElementId id);
        IRevitFamilyInstance GetFamilyInstance(RevitElementId id);
        INestedFamilyTypeReference GetNestedReference(RevitElementId id);
        IRevitView GetView(RevitElementId id);
        IRevitDocumentCreation Create { get; }
        IRevitDocumentFamilyCreation FamilyCreate { get; }
        IRevitFilter Filter { get; }
        IElementTransformUtils TransformUtils { get; }
        IGeometryFactory GeometryFactory { get; }

        /// <summary>
        /// These three flags are read-only queries of the document's kind and its current
        /// editability.
        /// </summary>
        bool IsProject { get; }
        bool IsFamilyDocument { get; }
        bool IsModifiable { get; }
        IEnumerable<IRevitViewSchedule> ViewSchedules { get; }
        void RemoveParameter(IRevitDefinition definition);
        IRevitFamily LoadFamilyWithoutTransaction(string familyPath);
        IRevitFamily LoadFamily(string familyPath);
        IRevitFamily ReloadFamilyWithoutTransaction(string familyPath);
        /// <summary>
        /// This overload takes a destination document, so the document it is called on is the
        /// source.
        /// </summary>
        IRevitFamily LoadFamily(IRevitDocument destinationDocument);
        string Path { get; }
        string Title { get; }
        IRevitUnits GetUnits();
        IAnalysisDisplayStyle CreateAnalysisDisplayStyle(string name, IAnalysisDisplaySettings markersAndTextSettings,
            IAnalysisDisplayColorSettings colorSettings, IAnalysisDisplayLegendSettings legendSettings);
        IRevitFamilyManager FamilyManager { get; }
        IRevitFamily OwnerFamily { get; }
        IAreaVolumeSettings GetAreaVolumeSettings();
        /// <summary>
        /// The ISaveAsOptions argument comes from Create.CreateSaveAsOptions.
        /// </summary>
        void SaveAs(string filePath, ISaveAsOptions saveAsOptions);
        IRevitMaterial GetMaterial(RevitElementId id);
        IRevitGroup GetGroup(RevitElementId id);
    }
}

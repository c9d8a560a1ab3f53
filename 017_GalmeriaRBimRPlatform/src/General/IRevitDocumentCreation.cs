/*
 * Serves as the creation gateway reached through IRevitDocument.Create. It places family instances
 * and makes drafting views, materials, levels, reference planes, groups and save options. The
 * NewFamilyInstance overloads differ in what fixes the placement: a face reference with a
 * direction, a point, a line or a curve. Each may add a view, a level or a RevitStructuralType.
 */
using System.Collections.Generic;
using Galmeria.Geometry.Objects;
using Galmeria.RBim.RPlatform.Geometry;
using Galmeria.RBim.RPlatform.Types.Mechanical;
using Galmeria.ValueObjects.Common;

namespace Galmeria.RBim.RPlatform.General {
    public interface IRevitDocumentCreation {
        /// <summary>
        /// This is face-based placement: the reference names the face, and referenceDirection
        /// orients the instance on it.
        /// </summary>
        IRevitFamilyInstance NewFamilyInstance(IElementReference face, Position3D location,
            Vector3D referenceDirection, IRevitFamilySymbol symbol);
        IRevitFamilyInstance NewFamilyInstance(Position3D location, IRevitFamilySymbol symbol);
        IRevitFamilyInstance NewFamilyInstance(Position3D location, IRevitFamilySymbol symbol, IRevitView view);

        /// <summary>
        /// Placement is driven by an element reference and a line, tagged with a structural type.
        /// </summary>
        IRevitFamilyInstance NewFamilyInstance(IElementReference elementReference, ILine line, IRevitFamilySymbol symbol,
            RevitStructuralType structuralType);

        IRevitViewDrafting CreateViewDrafting();

        IRevitFamilyInstance NewFamilyInstance(Position3D location, IRevitFamilySymbol symbol,
            RevitStructuralType structuralType);

        /// <summary>
        /// This is line-based placement inside the given view.
        /// </summary>
        IRevitFamilyInstance NewFamilyInstance(ILine line, IRevitFamilySymbol symbol, IRevitView view);
        IRevitFamilyInstance NewFamilyInstance(ICurve curve, IRevitFamilySymbol symbol, IRevitLevel revitLevel,
            RevitStructuralType structuralType);

        /// <summary>
        /// This is point placement tied to a level as well as to a structural type.
        /// </summary>
        IRevitFamilyInstance NewFamilyInstance(Position3D location, IRevitFamilySymbol symbol, IRevitLevel revitLevel,
            RevitStructuralType structuralType);
        IRevitMaterial CreateMaterial(string name);
        ISaveAsOptions CreateSaveAsOptions();
        /// <summary>
        /// Takes the elevation as a Distance value object rather than as a raw number.
        /// </summary>
        IRevitLevel CreateLevel(Distance elevation);
        IRevitReferencePlane CreateReferencePlaneByThreePoints(Position3D position1, Position3D position2,
            Position3D position3, IRevitView view);

        /// <summary>
        /// Groups the elements with the given ids; IRevitGroup.UngroupMembers goes the other way
        /// and returns ids.
        /// </summary>
        IRevitGroup CreateGroup(IEnumerable<RevitElementId> elementIds);
    }
}

/*
 * Wraps one Revit document and turns platform-neutral arguments (positions, vectors, curves,
 * levels, views and symbol wrappers) into calls on the document's creation API. Each created Revit
 * object is wrapped back into a platform wrapper before it is returned. Most methods first reject
 * null arguments through Guard, then convert values with ToXyz or ToRevitId. They then downcast
 * the interface arguments to the concrete wrappers of this assembly, so an argument from any other
 * implementation fails with an InvalidCastException. The document passed to the constructor is the
 * only state, and every call adds elements to it, which Revit only allows inside an open
 * transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Galmeria.Geometry.Objects;
using Galmeria.RBim.RPlatform.General;
using Galmeria.RBim.RPlatform.Geometry;
using Galmeria.RBim.RPlatform.Resources;
using Galmeria.RBim.RPlatform.Types.Mechanical;
using Galmeria.RPlatform.Realization.Extensions;
using Galmeria.RPlatform.Realization.Geometry;
using Galmeria.RPlatform.Realization.Types.Mechanical;
using Galmeria.ValueObjects.Common;
using Curve = Galmeria.RPlatform.Realization.Geometry.Curve;
using Line = Galmeria.RPlatform.Realization.Geometry.Line;

namespace Galmeria.RPlatform.Realization.General
{
    internal sealed class RevitDocumentCreation : IRevitDocumentCreation
    {
        /// <summary>
        /// The document every creation call writes to; it is fixed at construction and never null.
        /// </summary>
        private readonly Document _document;

        public RevitDocumentCreation(Document document)
        {
            Guard.ThrowIf.Argument.IsNull(document, nameof(document));

            _document = document;
        }

        public IRevitFamilyInstance NewFamilyInstance(
            IElementReference face,
            Position3D location,
            Vector3D referenceDirection,
            IRevitFamilySymbol symbol)
        {
            Guard.ThrowIf.Argument.IsNull(face, nameof(face));
            Guard.ThrowIf.Argument.IsNull(location, nameof(location));
            Guard.ThrowIf.Argument.IsNull(symbol, nameof(symbol));

            // The overload is chosen by how the family is placed. Level-based, level-hosted and
            // work-plane-based families are placed with the host element that owns the face, and
            // always as non-structural. Every other placement type uses the face Reference itself.
            switch (symbol.Family.PlacementType)
            {
                case RevitFamilyPlacementType.OneLevelBased:
                case RevitFamilyPlacementType.OneLevelBasedHosted:
                case RevitFamilyPlacementType.WorkPlaneBased:
                    // Only the id of the face reference is used here, to look up its owning
                    // element as the host.
                    var element = _document.GetElement(face.Id.ToRevitId());
                    return new RevitFamilyInstance(_document.Create.NewFamilyInstance(
                        location.ToXyz(), ((RevitFamilySymbol) symbol).FamilySymbol,
                        referenceDirection.ToXyz(), element, StructuralType.NonStructural));
                default:
                    return new RevitFamilyInstance(_document.Create.NewFamilyInstance(((ElementReference) face).Reference,
                        location.ToXyz(), referenceDirection.ToXyz(),
                        ((RevitFamilySymbol) symbol).FamilySymbol));
            }
        }

        public IRevitFamilyInstance NewFamilyInstance(Position3D location, IRevitFamilySymbol symbol)
        {
            // Places the instance in the document's current active view.
            return NewFamilyInstance(location, symbol, new RevitView(_document.ActiveView));
        }

        public IRevitFamilyInstance NewFamilyInstance(Position3D location, IRevitFamilySymbol symbol, IRevitView view)
        {
            Guard.ThrowIf.Argument.IsNull(location, nameof(location));
            Guard.ThrowIf.Argument.IsNull(symbol, nameof(symbol));

            // The view must be a RevitView wrapper, because its underlying Revit view is read
            // through a cast.
            return new RevitFamilyInstance(_document.Create.NewFamilyInstance(location.ToXyz(),
                ((RevitFamilySymbol) symbol).FamilySymbol, ((RevitView) view).View));
        }

        public IRevitFamilyInstance NewFamilyInstance(Position3D location, IRevitFamilySymbol symbol,
            RevitStructuralType structuralType)
        {
            Guard.ThrowIf.Argument.IsNull(location, nameof(location));
            Guard.ThrowIf.Argument.IsNull(symbol, nameof(symbol));

            // The platform structural type is mapped to Revit's StructuralType before the call; no
            // level or host is given.
            return new RevitFamilyInstance(_document.Create.NewFamilyInstance(location.ToXyz(),
                ((RevitFamilySymbol) symbol).FamilySymbol, structuralType.GetRevitStructuralType()));
        }

        public IRevitFamilyInstance NewFamilyInstance(IElementReference elementReference, ILine line,
            IRevitFamilySymbol symbol, RevitStructuralType structuralType)
        {
            Guard.ThrowIf.Argument.IsNull(elementReference, nameof(elementReference));
            Guard.ThrowIf.Argument.IsNull(symbol, nameof(symbol));
            Guard.ThrowIf.Argument.IsNull(line, nameof(line));

            // Places the instance on the referenced face, along the given line; the line must be
            // the Line wrapper that exposes RevitLine.
            return new RevitFamilyInstance(_document.Create.NewFamilyInstance(((ElementReference) elementReference).Reference,
                ((Line) line).RevitLine, ((RevitFamilySymbol) symbol).FamilySymbol));
        }

        public IRevitFamilyInstance NewFamilyInstance(ILine line, IRevitFamilySymbol symbol, IRevitView view)
        {
            Guard.ThrowIf.Argument.IsNull(view, nameof(view));
            Guard.ThrowIf.Argument.IsNull(symbol, nameof(symbol));
            Guard.ThrowIf.Argument.IsNull(line, nameof(line));

            // A line-based placement inside a specific view, so the checked view is cast to
            // RevitView.
            return new RevitFamilyInstance(_document.Create.NewFamilyInstance(((Line) line).RevitLine,
                ((RevitFamilySymbol) symbol).FamilySymbol, ((RevitView) view).View));
        }

        public IRevitFamilyInstance NewFamilyInstance(ICurve curve, IRevitFamilySymbol symbol, IRevitLevel revitLevel,
            RevitStructuralType structuralType)
        {
            Guard.ThrowIf.Argument.IsNull(curve, nameof(curve));
            Guard.ThrowIf.Argument.IsNull(symbol, nameof(symbol));
            Guard.ThrowIf.Argument.IsNull(revitLevel, nameof(revitLevel));

            // Places a curve-driven instance such as a beam on the given level, with the mapped
            // structural type.
            return new RevitFamilyInstance(_document.Create.NewFamilyInstance(((Curve) curve).RevitCurve,
                ((RevitFamilySymbol) symbol).FamilySymbol, ((RevitLevel) revitLevel).Level, structuralType.GetRevitStructuralType()));
        }

        public IRevitFamilyInstance NewFamilyInstance(Position3D location, IRevitFamilySymbol symbol,
            IRevitLevel revitLevel, RevitStructuralType structuralType)
        {
            Guard.ThrowIf.Argument.IsNull(location, nameof(location));
            Guard.ThrowIf.Argument.IsNull(symbol, nameof(symbol));
            Guard.ThrowIf.Argument.IsNull(revitLevel, nameof(revitLevel));

            // A point placement tied to a level, in contrast to the level-free overload above that
            // also takes a structural type.
            return new RevitFamilyInstance(_document.Create.NewFamilyInstance(location.ToXyz(),
                ((RevitFamilySymbol) symbol).FamilySymbol, ((RevitLevel) revitLevel).Level,
                structuralType.GetRevitStructuralType()));
        }

        public IRevitViewDrafting CreateViewDrafting()
        {
            // Scans every ViewFamilyType in the document and keeps only the drafting ones.
            var viewTypes = from ViewFamilyType vt in
                    new FilteredElementCollector(_document).OfClass(typeof(ViewFamilyType)).ToElements()
                where vt.ViewFamily == ViewFamily.Drafting
                select vt;

            // The first drafting type in collector order is used. A document without one cannot
            // create a drafting view, so the method throws instead of returning null.
            var dvt = viewTypes.FirstOrDefault();
            if (dvt == null) throw new ArgumentException(Strings.НеУдалосьСоздатьЧертежныйВид);

            return new RevitViewDrafting(ViewDrafting.Create(_document, dvt.Id));
        }

        /// <summary>
        ///     Создает новый материал
        /// </summary>
        /// <param name="name">Имя материала</param>
        /// <returns>Новый материал</returns>
        public IRevitMaterial CreateMaterial(string name)
        {
            Guard.ThrowIf.Argument.IsNull(name, nameof(name));

            // Material.Create returns only an id, so the new element is fetched back and cast to
            // Material for wrapping.
            var materialId = Material.Create(_document, name);
            return new RevitMaterial((Material) _document.GetElement(materialId));
        }

        /// <summary>
        ///     Создает настройки сохранения документа
        /// </summary>
        public ISaveAsOptions CreateSaveAsOptions()
        {
            // Default save options; callers adjust them through the wrapper.
            return new RevitSaveAsOptions(new SaveAsOptions());
        }

        /// <summary>
        ///     Создать уровень
        /// </summary>
        /// <param name="elevation">Высота от плоскости 0</param>
        /// <returns>Уровень</returns>
        public IRevitLevel CreateLevel(Distance elevation)
        {
            Guard.ThrowIf.Argument.IsNull(elevation, nameof(elevation));

            // Level.Create takes an elevation in Revit's internal length unit, feet, which is why
            // the distance is converted to feet first.
            return new RevitLevel(Level.Create(_document, elevation.GetValueInFt().Value));
        }

        /// <summary>
        ///     Создать плоскость по трем точкам
        /// </summary>
        /// <param name="position1">Точка 1</param>
        /// <param name="position2">Точка 2</param>
        /// <param name="position3">Точка 3</param>
        /// <param name="view">Вид</param>
        /// <returns>Плоскость</returns>
        public IRevitReferencePlane CreateReferencePlaneByThreePoints(Position3D position1, Position3D position2,
            Position3D position3, IRevitView view)
        {
            Guard.ThrowIf.Argument.IsNull(position1, nameof(position1));
            Guard.ThrowIf.Argument.IsNull(position2, nameof(position2));
            Guard.ThrowIf.Argument.IsNull(position3, nameof(position3));
            Guard.ThrowIf.Argument.IsNull(view, nameof(view));

            // The three points define the plane, so they must not lie on one line. The plane is
            // created in the given view.
            var referencePlane =
                _document.Create.NewReferencePlane2(position1.ToXyz(), position2.ToXyz(), position3.ToXyz(),
                    ((RevitView) view).View);
            return new RevitReferencePlane(referencePlane);
        }

        /// <inheritdoc />
        public IRevitGroup CreateGroup(IEnumerable<RevitElementId> elementIds)
        {
            Guard.ThrowIf.Argument.IsNull(elementIds, nameof(elementIds));

            // Each platform id is converted to a Revit ElementId, and the result is materialized
            // into a list, since NewGroup takes a collection rather than a lazy sequence.
            var group = _document.Create.NewGroup(elementIds.Select(id => id.ToRevitId()).ToList());
            return new RevitGroup(group);
        }
    }
}

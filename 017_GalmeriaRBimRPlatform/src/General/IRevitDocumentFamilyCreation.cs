/*
 * Places a face-based instance through IRevitDocument.FamilyCreate; unlike IRevitDocumentCreation,
 * it takes the location as a Point3D rather than a Position3D.
 */
using Galmeria.Geometry.Objects;

namespace Galmeria.RBim.RPlatform.General {

    public interface IRevitDocumentFamilyCreation {
        IRevitFamilyInstance NewFamilyInstance(IElementReference face, Point3D location, Vector3D referenceDirection,
            IRevitFamilySymbol symbol);
    }
}

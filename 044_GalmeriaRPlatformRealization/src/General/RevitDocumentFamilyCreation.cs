/*
 * Places family instances inside a family document through its FamilyCreate API. The face
 * reference, location, direction and symbol are converted or downcast to their Revit counterparts,
 * and the result is wrapped.
 */
using Autodesk.Revit.DB;
using Galmeria.Geometry.Objects;
using Galmeria.RBim.RPlatform.General;
using Galmeria.RPlatform.Realization.Extensions;

namespace Galmeria.RPlatform.Realization.General
{
    internal sealed class RevitDocumentFamilyCreation : IRevitDocumentFamilyCreation
    {
        public RevitDocumentFamilyCreation(Document document)
        {
            Guard.ThrowIf.Argument.IsNull(document, nameof(document));

            Document = document;
        }

        private Document Document { get; }

        /// <inheritdoc />
        public IRevitFamilyInstance NewFamilyInstance(IElementReference face, Point3D location, Vector3D referenceDirection,
            IRevitFamilySymbol symbol)
        {
            Guard.ThrowIf.Argument.IsNull(face, nameof(face));
            Guard.ThrowIf.Argument.IsNull(symbol, nameof(symbol));

            // Face-hosted placement; the face must be an ElementReference and the symbol a
            // RevitFamilySymbol, or the casts throw.
            return new RevitFamilyInstance(Document.FamilyCreate.NewFamilyInstance(((ElementReference) face).Reference,
                location.ToXyz(), referenceDirection.ToXyz(), ((RevitFamilySymbol) symbol).FamilySymbol));
        }
    }
}

using Autodesk.Revit.DB;
using Galmeria.Geometry.Objects;
using Galmeria.RBim.RPlatform.General;
using Galmeria.RPlatform.Realization.Extensions;

namespace Galmeria.RPlatform.Realization.General
{
    /// <summary>
    /// Wraps a host reference to an element or to a piece of its geometry.
    /// </summary>
    internal sealed class ElementReference : IElementReference
    {
        public ElementReference(Reference reference)
        {
            Guard.ThrowIf.Argument.IsNull(reference, nameof(reference));

            Reference = reference;
        }

        public Reference Reference { get; }

        public Position3D GlobalPoint => Reference.GlobalPoint.ToPosition3D();

        public RevitElementId Id => Reference.ElementId.ToGalmeriaId();
    }
}

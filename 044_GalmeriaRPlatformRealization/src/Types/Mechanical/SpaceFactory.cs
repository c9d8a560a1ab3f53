/*
 * Recognises Revit MEP spaces and wraps them in the platform's Space type.
 */
using Galmeria.RBim.RPlatform.General;
using Galmeria.RBim.RPlatform.Types.Mechanical;
using Galmeria.RPlatform.Realization.General;
using Autodesk.Revit.DB;
using Galmeria.RPlatform.Realization.Extensions;
using Guard;

namespace Galmeria.RPlatform.Realization.Types.Mechanical
{
    internal sealed class SpaceFactory : ISpaceFactory
    {
        public bool IsSuitable(IRevitElement revitElement)
        {
            ThrowIf.Argument.IsNull(revitElement, nameof(revitElement));
            // The check rejects every other element type without throwing, but it throws for a
            // null input.
            return ((RevitElement)revitElement).Element is Autodesk.Revit.DB.Mechanical.Space;
        }

        public ISpace Create(IRevitElement revitElement)
        {
            ThrowIf.Argument.IsNull(revitElement, nameof(revitElement));
            // The cast throws for IRevitElement implementations that are not RevitElement.
            return new Space(((RevitElement)revitElement).Element);
        }
    }
}

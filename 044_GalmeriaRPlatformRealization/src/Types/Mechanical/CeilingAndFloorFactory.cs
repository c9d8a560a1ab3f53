/*
 * Recognises Revit CeilingAndFloor elements and wraps them in the platform's CeilingAndFloor type.
 */
using Galmeria.RBim.RPlatform.General;
using Galmeria.RBim.RPlatform.Types.Mechanical;
using Galmeria.RPlatform.Realization.General;
using Autodesk.Revit.DB;
using Guard;

namespace Galmeria.RPlatform.Realization.Types.Mechanical
{
    internal sealed class CeilingAndFloorFactory : ICeilingAndFloorFactory
    {
        public bool IsSuitable(IRevitElement revitElement)
        {
            ThrowIf.Argument.IsNull(revitElement, nameof(revitElement));
            // The full name is needed because, inside this namespace, CeilingAndFloor resolves to
            // the local wrapper class, not the Revit type.
            return ((RevitElement)revitElement).Element is Autodesk.Revit.DB.CeilingAndFloor;
        }

        public ICeilingAndFloor Create(IRevitElement revitElement)
        {
            ThrowIf.Argument.IsNull(revitElement, nameof(revitElement));
            // The cast throws for implementations other than RevitElement.
            return new CeilingAndFloor(((RevitElement)revitElement).Element);
        }
    }
}

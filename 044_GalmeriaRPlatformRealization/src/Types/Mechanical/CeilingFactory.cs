/*
 * Recognises Revit ceiling elements and wraps them in the platform's Ceiling type.
 */
using Galmeria.RBim.RPlatform.General;
using Galmeria.RBim.RPlatform.Types.Mechanical;
using Galmeria.RPlatform.Realization.General;
using Autodesk.Revit.DB;
using Guard;

namespace Galmeria.RPlatform.Realization.Types.Mechanical
{
    internal sealed class CeilingFactory : ICeilingFactory
    {
        public bool IsSuitable(IRevitElement revitElement)
        {
            ThrowIf.Argument.IsNull(revitElement, nameof(revitElement));
            // The full name is needed because Ceiling in this namespace refers to the local
            // wrapper class.
            return ((RevitElement)revitElement).Element is Autodesk.Revit.DB.Ceiling;
        }

        public ICeiling Create(IRevitElement revitElement)
        {
            ThrowIf.Argument.IsNull(revitElement, nameof(revitElement));
            // The cast throws for IRevitElement implementations that are not RevitElement.
            return new Ceiling(((RevitElement)revitElement).Element);
        }
    }
}

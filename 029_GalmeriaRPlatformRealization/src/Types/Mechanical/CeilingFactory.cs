/*
 * Recognises Revit ceiling elements and wraps them in the Ceiling type. IsSuitable performs the
 * only type check, since Create and the Ceiling constructor accept any non-null element.
 */
using Galmeria.RBim.RPlatform.Types.Mechanical;
using Galmeria.RBim.RPlatform.General;
using Galmeria.RPlatform.Realization.General;
using Guard;

namespace Galmeria.RPlatform.Realization.Types.Mechanical
{
    internal sealed class CeilingFactory
        : ICeilingFactory
    {
        public bool IsSuitable(IRevitElement revitElement)
        {
            Guard.ThrowIf.Argument.IsNull(revitElement, nameof(revitElement));

            return ((RevitElement)revitElement).Element is Autodesk.Revit.DB.Ceiling;
        }

        public ICeiling Create(IRevitElement revitElement)
        {
            Guard.ThrowIf.Argument.IsNull(revitElement, nameof(revitElement));

            return new Ceiling(((RevitElement)revitElement).Element);
        }
    }
}

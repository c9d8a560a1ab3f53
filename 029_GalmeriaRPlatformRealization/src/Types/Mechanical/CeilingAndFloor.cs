/*
 * Wraps Revit ceiling-and-floor elements as ICeilingAndFloor and provides a factory that
 * recognises them. The wrapper adds no members of its own.
 */
using Autodesk.Revit.DB;
using Galmeria.RBim.RPlatform.Types.Mechanical;
using Galmeria.RBim.RPlatform.General;
using Galmeria.RPlatform.Realization.General;
using Guard;

namespace Galmeria.RPlatform.Realization.Types.Mechanical
{
    internal sealed class CeilingAndFloor :
        RevitElement,
        ICeilingAndFloor
    {
        public CeilingAndFloor(Element element)
            : base(element)
        {
            Guard.ThrowIf.Argument.IsNull(element, nameof(element));
        }
    }

    internal sealed class CeilingAndFloorFactory :
        ICeilingAndFloorFactory
    {
        public bool IsSuitable(IRevitElement revitElement)
        {
            Guard.ThrowIf.Argument.IsNull(revitElement, nameof(revitElement));

            // The is test also accepts any subclass of the Revit type.
            return ((RevitElement) revitElement).Element is Autodesk.Revit.DB.CeilingAndFloor;
        }

        public ICeilingAndFloor Create(IRevitElement revitElement)
        {
            Guard.ThrowIf.Argument.IsNull(revitElement, nameof(revitElement));

            // Wraps whatever element it is given without rechecking the type, so IsSuitable is the
            // only type check.
            return new CeilingAndFloor(((RevitElement)revitElement).Element);
        }
    }
}

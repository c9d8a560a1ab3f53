/*
 * Wraps a Revit element as ICeilingAndFloor; it adds nothing to RevitElement except rejecting a
 * null element on construction.
 */
using Galmeria.RBim.RPlatform.General;
using Galmeria.RBim.RPlatform.Types.Mechanical;
using Galmeria.RPlatform.Realization.General;
using Autodesk.Revit.DB;
using Guard;

namespace Galmeria.RPlatform.Realization.Types.Mechanical
{
    internal sealed class CeilingAndFloor : RevitElement, ICeilingAndFloor
    {
        public CeilingAndFloor(Element element) : base(element)
        {
            ThrowIf.Argument.IsNull(element, nameof(element));
        }
    }
}

/*
 * Wraps a Revit element as ICeiling and adds no members of its own; CeilingFactory decides which
 * elements get wrapped.
 */
using Autodesk.Revit.DB;
using Galmeria.RBim.RPlatform.Types.Mechanical;
using Galmeria.RPlatform.Realization.General;
using Guard;

namespace Galmeria.RPlatform.Realization.Types.Mechanical
{
    public sealed class Ceiling :
        RevitElement,
        ICeiling
    {
        public Ceiling(Element element)
            : base(element)
        {
            Guard.ThrowIf.Argument.IsNull(element, nameof(element));
        }
    }
}

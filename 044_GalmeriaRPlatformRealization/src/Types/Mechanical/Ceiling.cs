/*
 * Wraps a Revit element as ICeiling; it adds nothing to RevitElement beyond a null check on
 * construction.
 */
using Galmeria.RBim.RPlatform.General;
using Galmeria.RBim.RPlatform.Types.Mechanical;
using Galmeria.RPlatform.Realization.General;
using Autodesk.Revit.DB;
using Guard;

namespace Galmeria.RPlatform.Realization.Types.Mechanical
{
    public sealed class Ceiling : RevitElement, ICeiling
    {

        public Ceiling(Element element) : base(element)
        {
            ThrowIf.Argument.IsNull(element, nameof(element));
        }
    }
}

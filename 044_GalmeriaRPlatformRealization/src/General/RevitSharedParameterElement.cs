/*
 * Wraps a Revit SharedParameterElement, passing it to the RevitParameterElement base and also
 * keeping the typed reference.
 */
using Autodesk.Revit.DB;
using Guard;
using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RPlatform.Realization.General
{
    internal sealed class RevitSharedParameterElement : RevitParameterElement, IRevitSharedParameterElement
    {
        private SharedParameterElement SharedParameterElement { get; }

        public RevitSharedParameterElement(SharedParameterElement sharedParameterElement) : base(sharedParameterElement)
        {
            // C# runs the base constructor first, so the base receives the argument before this
            // check runs.
            Guard.ThrowIf.Argument.IsNull(sharedParameterElement, nameof(sharedParameterElement));

            SharedParameterElement = sharedParameterElement;
        }
    }
}

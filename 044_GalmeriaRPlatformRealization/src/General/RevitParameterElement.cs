/*
 * Base wrapper over a Revit parameter element; its constructor is protected, so only subclasses
 * create it, and it rejects a null element before keeping it.
 */
using Autodesk.Revit.DB;
using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RPlatform.Realization.General
{
    internal class RevitParameterElement : RevitElement, IRevitParameterElement
    {
        private ParameterElement ParameterElement { get; }


        protected RevitParameterElement(ParameterElement parameterElement) : base(parameterElement)
        {
            Guard.ThrowIf.Argument.IsNull(parameterElement, nameof(parameterElement));

            ParameterElement = parameterElement;
        }
    }
}

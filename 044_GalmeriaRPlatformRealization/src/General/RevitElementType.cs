/*
 * Extends the general element wrapper for Revit element types and exposes the same object typed as
 * ElementType after the base constructor has taken it as a plain element.
 */
using Autodesk.Revit.DB;
using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RPlatform.Realization.General
{
    internal sealed class RevitElementType : RevitElement, IRevitElementType
    {
        public ElementType ElementType { get; }

        public RevitElementType(ElementType elementType)
            : base(elementType)
        {
            Guard.ThrowIf.Argument.IsNull(elementType, nameof(elementType));
            
            ElementType = elementType;
        }
    }
}

/*
 * Wraps a Revit family symbol, builds its family wrapper once at construction, and forwards
 * activation state and Activate to the Revit symbol.
 */
using Autodesk.Revit.DB;
using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RPlatform.Realization.General
{
    internal sealed class RevitFamilySymbol : RevitElement, IRevitFamilySymbol
    {
        public FamilySymbol FamilySymbol { get; }

        public RevitFamilySymbol(FamilySymbol familySymbol)
            : base(familySymbol)
        {
            Guard.ThrowIf.Argument.IsNull(familySymbol, nameof(familySymbol));
            
            FamilySymbol = familySymbol;
            // Each symbol wrapper creates its own RevitFamily here rather than sharing one with
            // other symbols of the same family.
            Family = new RevitFamily(familySymbol.Family);
        }

        public IRevitFamily Family { get; }

        public bool IsActive => FamilySymbol.IsActive;

        public void Activate()
        {
            FamilySymbol.Activate();
        }
    }
}

/*
 * Wraps a nested family type reference and resolves it at construction to the matching family
 * symbol in the same document.
 */
using System.Linq;
using Autodesk.Revit.DB;
using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RPlatform.Realization.General
{
    internal sealed class RevitNestedFamilyTypeReference : RevitElement, INestedFamilyTypeReference
    {
        public RevitNestedFamilyTypeReference(NestedFamilyTypeReference nestedFamilyTypeReference)
            : base(nestedFamilyTypeReference)
        {
            var familySymbol = new FilteredElementCollector(nestedFamilyTypeReference.Document)
                .WhereElementIsElementType()
                .OfType<FamilySymbol>()
                .First(fs => fs.FamilyName == nestedFamilyTypeReference.FamilyName
                             && fs.Name == nestedFamilyTypeReference.TypeName);

            FamilySymbol = new RevitFamilySymbol(familySymbol);
        }


        public IRevitFamilySymbol FamilySymbol { get; }
    }
}

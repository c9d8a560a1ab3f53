/*
 * Wraps a Revit family on top of the general element wrapper and maps its symbols, placement type
 * and category id into platform types.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Galmeria.RBim.RPlatform.General;
using Galmeria.RPlatform.Realization.Extensions;

namespace Galmeria.RPlatform.Realization.General
{
    internal sealed class RevitFamily : RevitElement, IRevitFamily
    {
        private readonly Family _family;

        public RevitFamily(Family family)
            : base(family)
        {
            _family = family;
        }

        public IEnumerable<IRevitFamilySymbol> FamilySymbols
        {
            get
            {
                // Lazy sequence: each enumeration re-reads the symbol ids and looks each one up
                // through the owning document wrapper, rebuilding the platform id from its integer
                // value.
                return _family.GetFamilySymbolIds().Select(id => Document.GetFamilySymbol(new RevitElementId(id.IntegerValue)));
            }
        }

        public RevitFamilyPlacementType PlacementType
        {
            get
            {
                // Numeric enum cast between the Revit and platform placement types.
                return (RevitFamilyPlacementType)_family.FamilyPlacementType;
            }
        }

        public RevitElementId FamilyCategoryId
        {
            get
            {
                return _family.FamilyCategoryId.ToGalmeriaId();
            }

            set
            {
                // Converts the platform id back to a Revit id and writes it straight to the
                // family.
                _family.FamilyCategoryId = value.ToRevitId();
            }
        }
    }
}

/*
 * Defines a family element that lists its symbols and its placement type, and has a family
 * category id.
 */
using System.Collections.Generic;
using Galmeria.Geometry.Objects;

namespace Galmeria.RBim.RPlatform.General {

    public interface IRevitFamily : IRevitElement, System.IEquatable<IRevitElement> {
        IEnumerable<IRevitFamilySymbol> FamilySymbols { get; }
        RevitFamilyPlacementType PlacementType { get; }
        /// <summary>
        /// This id is settable, unlike the CategoryId inherited from IRevitElement.
        /// </summary>
        RevitElementId FamilyCategoryId { get; set; }
    }
}

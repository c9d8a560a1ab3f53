/*
 * Declares an element that exposes the family symbol it refers to;
 * IRevitDocument.GetNestedReference returns it.
 */
using System;

namespace Galmeria.RBim.RPlatform.General {
    public interface INestedFamilyTypeReference : IRevitElement, IEquatable<IRevitElement> {
        IRevitFamilySymbol FamilySymbol { get; }
    }
}

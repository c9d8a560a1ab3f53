/*
 * Defines interactive picking: picking an object, optionally wrapped as a typed element, or a
 * point. It also gets and sets the current selection ids.
 */
using Galmeria.Geometry.Objects;
using System.Collections.Generic;

namespace Galmeria.RBim.RPlatform.General {

    public interface ISelection {
        IElementReference PickObject(RevitObjectType objectType, string prompt);
        /// <summary>
        /// The factory wraps the picked element as T; T must be a class implementing IRevitElement.
        /// </summary>
        T PickObject<T>(RevitObjectType objectType, ITypedRevitElementFactory<T> factory, string prompt) where T : class, IRevitElement;
        Position3D PickPoint(string promt);
        IEnumerable<RevitElementId> GetElementIds();
        void SetElementIds(IEnumerable<RevitElementId> elementIds);
    }
}

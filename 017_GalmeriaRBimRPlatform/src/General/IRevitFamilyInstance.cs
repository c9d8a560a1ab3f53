/*
 * Defines a placed instance of a family symbol, with its host, centre, containing space, transform
 * and orientations.
 */
using System.Collections.Generic;
using Galmeria.Geometry.Objects;
using Galmeria.RBim.RPlatform.Geometry;
using Galmeria.RBim.RPlatform.Types.Mechanical;

namespace Galmeria.RBim.RPlatform.General {

    public interface IRevitFamilyInstance : IRevitElement, System.IEquatable<IRevitElement> {
        IRevitFamilySymbol Symbol { get; }
        Position3D ElementCenter { get; }
        IEnumerable<IRevitElement> GetSubElements();
        IRevitElement Host { get; }
        /// <summary>
        /// Returns a mutable List of Point3D rather than an IEnumerable.
        /// </summary>
        List<Point3D> Connectors { get; }
        ISpace Space { get; }
        ITransform GetTransform();
        Vector3D HandOrientation { get; }
        Vector3D FacingOrientation { get; }
    }
}

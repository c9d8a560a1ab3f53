using System.Collections.Generic;

namespace Galmeria.RBim.RPlatform.Geometry
{
    /// <summary>
    /// The geometry objects of an element.
    /// </summary>
    public interface IGeometryElement : IEnumerable<IGeometryObject>
    {
    }
}

using Galmeria.RBim.RPlatform.General;
using Galmeria.RBim.RPlatform.Types.Common;

namespace Galmeria.RBim.RPlatform.Types.Architecture
{
    /// <summary>
    /// A room.
    /// </summary>
    public interface IRoom : ISpatialElement, ITypedRevitElement
    {
    }
}

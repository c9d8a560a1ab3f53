using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RBim.RPlatform.Types.Mechanical
{
    /// <summary>
    /// A ceiling or a floor.
    /// </summary>
    public interface ICeilingAndFloor : ITypedRevitElement
    {
    }
}

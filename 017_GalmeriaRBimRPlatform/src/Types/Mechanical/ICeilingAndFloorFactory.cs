using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RBim.RPlatform.Types.Mechanical
{
    /// <summary>
    /// Wraps elements that are ceilings or floors.
    /// </summary>
    public interface ICeilingAndFloorFactory : ITypedRevitElementFactory<ICeilingAndFloor>
    {
    }
}

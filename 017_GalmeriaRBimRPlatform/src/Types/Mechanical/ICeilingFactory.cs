using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RBim.RPlatform.Types.Mechanical
{
    /// <summary>
    /// Wraps elements that are ceilings.
    /// </summary>
    public interface ICeilingFactory : ITypedRevitElementFactory<ICeiling>
    {
    }
}

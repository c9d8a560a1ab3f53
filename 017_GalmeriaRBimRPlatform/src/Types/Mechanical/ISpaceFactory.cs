using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RBim.RPlatform.Types.Mechanical
{
    /// <summary>
    /// Wraps elements that are spaces.
    /// </summary>
    public interface ISpaceFactory : ITypedRevitElementFactory<ISpace>
    {
    }
}

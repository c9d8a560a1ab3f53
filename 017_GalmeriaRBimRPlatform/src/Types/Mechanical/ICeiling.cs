using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RBim.RPlatform.Types.Mechanical
{
    /// <summary>
    /// A ceiling.
    /// </summary>
    public interface ICeiling : ITypedRevitElement
    {
    }
}

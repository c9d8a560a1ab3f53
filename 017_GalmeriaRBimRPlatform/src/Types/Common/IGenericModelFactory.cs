using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RBim.RPlatform.Types.Common
{
    /// <summary>
    /// Wraps elements that are generic models.
    /// </summary>
    public interface IGenericModelFactory : ITypedRevitElementFactory<IGenericModel>
    {
    }
}

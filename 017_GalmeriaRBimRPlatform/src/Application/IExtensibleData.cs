using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RBim.RPlatform.Application
{
    /// <summary>
    /// Данные расширяемого хранилища.
    /// </summary>
    public interface IExtensibleData
    {
        /// <summary>
        /// Entity.
        /// </summary>
        IRevitEntity Entity { get; }
    }
}

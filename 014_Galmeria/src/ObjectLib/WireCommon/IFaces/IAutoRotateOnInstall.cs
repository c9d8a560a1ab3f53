using Galmeria.Studio.Tree;
using Galmeria.Acad;

namespace Galmeria.ObjectLib.WireCommon.IFaces
{
    /// <summary>
    /// Задает блок с заранее определенным поворотом при установке.
    /// </summary>
    public interface IAutoRotateOnInstall : IAcadVerticalTrace, IItemContainerOwner
    {
        /// <summary>
        /// Implementers must also meet IAcadVerticalTrace and IItemContainerOwner, which this
        /// interface inherits.
        /// </summary>
        bool IsAutoRotate { get; }
    }
}

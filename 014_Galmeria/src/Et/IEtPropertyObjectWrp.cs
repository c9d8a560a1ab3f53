
namespace Galmeria.Et
{
    /// <summary>
    /// Представляет обертку на свойства для EtNamedDeviceBase.
    /// </summary>
    public interface IEtPropertyObjectWrp
    {
        /// <summary>
        /// Typed as object, so callers must cast it before use.
        /// </summary>
        object PropertyWrapper { get; }
    }
}

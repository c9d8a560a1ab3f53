using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RBim.RPlatform.Types.Electricity
{
    /// <summary>
    /// Wraps elements that are electrical systems.
    /// </summary>
    public interface IElectricalSystemFactory : ITypedRevitElementFactory<IElectricalSystem>
    {
    }
}

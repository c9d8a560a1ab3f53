using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RBim.RPlatform.Types.Electricity
{
    /// <summary>
    /// Wraps elements that are electrical equipment.
    /// </summary>
    public interface IElectricalEquipmentInstanceFactory : ITypedRevitElementFactory<IElectricalEquipmentInstance>
    {
    }
}

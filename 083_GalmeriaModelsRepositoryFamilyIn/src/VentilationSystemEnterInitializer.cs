/*
 * Gives system-enter ventilation equipment its default color table. FacadeType names the interface
 * served, and Initialize assigns the table through the supplied setter.
 */
namespace Galmeria.ModelsRepository.FamilyInitializers.Ventilation;

using Guard;
using Galmeria.HVAC.ValueObjects;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.VentilationData;

/// <summary>Инициализатор вентиляционного входа.</summary>
[PredefinedFamilyInitializer]
public sealed class VentilationSystemEnterInitializer
    : IPredefinedFamilyInitializer<ISystemEnterVentilationEquipment>
{
    /// <inheritdoc />
    public Type FacadeType => typeof(ISystemEnterVentilationEquipment);

    /// <inheritdoc />
    public void Initialize(IFamilyFacadePropertiesSetter<ISystemEnterVentilationEquipment> familyInitializer)
    {
        // A null setter is rejected before any property is set.
        Guard.ThrowIf.Argument.IsNull(familyInitializer);

        // The table is read from ColorTableDefaultValueProvider.DefaultTable, so any change to
        // that default changes what this initializer assigns.
        familyInitializer.SetProperty(
            enter => enter.ColorTable,
            ColorTableDefaultValueProvider.DefaultTable);
    }
}

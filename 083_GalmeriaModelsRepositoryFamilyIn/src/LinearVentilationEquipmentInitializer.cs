/*
 * Gives linear ventilation equipment a default absolute roughness of one millimetre. FacadeType
 * names the interface this initializer serves, and Initialize writes the value through the
 * property setter it is handed.
 */
namespace Galmeria.ModelsRepository.FamilyInitializers.Ventilation;

using Galmeria.Common;
using Guard;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Common;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.VentilationData;

/// <summary>Линейное оборудование системы вентиляции – инициализатор параметров.</summary>
[PredefinedFamilyInitializer]
public sealed class LinearVentilationEquipmentInitializer
    : IPredefinedFamilyInitializer<ILinearVentilationEquipment>
{
    /// <inheritdoc />
    public Type FacadeType => typeof(ILinearVentilationEquipment);

    /// <inheritdoc />
    public void Initialize(IFamilyFacadePropertiesSetter<ILinearVentilationEquipment> familyInitializer)
    {
        // A null setter is rejected here, before any property is written.
        Guard.ThrowIf.Argument.IsNull(familyInitializer);

        // The value is converted from millimetres by the Meter accessor, so 1 mm is held as 0.001
        // m. Length.CreateOrThrow builds the length and throws instead of returning a value it
        // does not accept.
        familyInitializer.SetProperty(
            equipment => equipment.AbsoluteRoughness,
            Length.CreateOrThrow(ValueObjectsAccess.Meter.FromMillimeter(1)));
    }
}

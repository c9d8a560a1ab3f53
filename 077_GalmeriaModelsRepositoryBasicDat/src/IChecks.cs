/*
 * Declares the Checks predefined family. It holds one required-locked flag in the Checks group
 * that turns the ventilation system break check on or off.
 */
using Galmeria.ModelsRepository.BasicData.FacadeComparers;
using Galmeria.ModelsRepository.PredefinedFamilies;

namespace Galmeria.ModelsRepository.BasicData;

[PredefinedFamily("C7B969C8-7D87-4D1F-B8F7-EF381A9D30B0", "Checks")]
[FacadeComparer(typeof(ChecksEqualityComparer))]
public interface IChecks : IPredefinedFamilyFacade, ISingleFamilyFacade
{
    [FamilyProperty(nameof(CheckVentilationSystemBreak), ParameterName = "CheckVentilationSystemBreak", 
        GroupName = "Checks", LockState = LockState.Required)]
    bool CheckVentilationSystemBreak { get; }
}

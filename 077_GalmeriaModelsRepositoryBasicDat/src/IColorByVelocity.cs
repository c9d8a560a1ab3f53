/*
 * Declares the predefined Color family, which exposes one colour and is marked immutable by its
 * access attribute.
 */
using Galmeria.CommonValueObjects;
using Galmeria.ModelsRepository.BasicData.FacadeComparers;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.PredefinedFamilies.Enums;

namespace Galmeria.ModelsRepository.BasicData;

[PredefinedFamily("E24523E0-D94E-4C5F-90B2-D13F971A4594", "Color")]
[FamilyWithLimitedAccess(FamilyAccessibility.Immutable)]
[FacadeComparer(typeof(ColorByVelocityEqualityComparer))]
public interface IColorByVelocity : ISingleFamilyFacade
{
    /// <summary>
    /// The colour cannot be edited and is required-locked. Its parameter and its group are both
    /// named Color.
    /// </summary>
    [FamilyProperty(nameof(Color), ParameterName = "Color", GroupName = "Color",
        EditMode = PropertyEditMode.None, LockState = LockState.Required)]
    Color Color { get; }
}

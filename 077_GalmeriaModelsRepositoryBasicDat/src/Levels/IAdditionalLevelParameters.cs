/*
 * Declares a predefined single-family facade that exposes a level's elevation mark in meters.
 * Access is limited to user and document, and facades are compared through
 * AdditionalLevelParametersEqualityComparer.
 */
namespace Galmeria.ModelsRepository.BasicData.Levels
{
    using Galmeria.ModelsRepository.BasicData.FacadeComparers;
    using Galmeria.ModelsRepository.PredefinedFamilies;
    using Galmeria.ModelsRepository.PredefinedFamilies.Enums;
    using Galmeria.Common.InternationalSystemOfUnits;

    [PredefinedFamily("{6127063C-3ECD-437E-873E-B04A17FF8502}", "AdditionalLevelParameters")]
    [FamilyWithLimitedAccess(FamilyAccessibility.UserAndDocument)]
    [FacadeComparer(typeof(AdditionalLevelParametersEqualityComparer))]
    public interface IAdditionalLevelParameters : ISingleFamilyFacade
    {
        #region Properties

        /// <summary>
        /// The property is registered in the Level group with edit mode OwnerObject and lock state
        /// ReadOnly. Through nameof, the family property name always matches the C# name.
        /// </summary>
        [FamilyProperty(nameof(LevelElevationMark),
                        nameof(Resources.Strings.LevelElevationMark),
                        "Level",
                        PropertyEditMode.OwnerObject,
                        null,
                        LockState.ReadOnly)]
        Meter LevelElevationMark { get; }

        #endregion
    }
}

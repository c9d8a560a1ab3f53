/*
 * Declares the level-related family facades: a height from the level mark, the level itself with
 * its label, name and four boundary extents, and three selections that refer to levels by
 * InstanceId. ILevel combines ILevelBoundary, IDrawable and IProductFilter, so the boundary
 * lengths come with every level facade. IProductCurrentLevel and IViewCurrentLevel carry the same
 * StoreyId property and CurrentLevel label; the first is a product filter and the second a view
 * document family. IVisibleLevelsSelection holds a list of level ids and is both a view document
 * filter and a product filter. Every property is get-only in C#, and its family name, label key,
 * group, edit mode and lock state come from its FamilyProperty attribute.
 */
namespace Galmeria.ModelsRepository.BasicData.Levels
{
    using Galmeria.ModelsRepository.BasicData.FacadeComparers;
    using Galmeria.ModelsRepository.PredefinedFamilies;
    using Galmeria.ModelsRepository.PredefinedFamilies.Enums;
    using Galmeria.Common.InternationalSystemOfUnits;

    [PredefinedFamily("{680F609E-AA26-417F-92D2-551E21210568}", "HeightFromLevelMark")]
    [FamilyWithLimitedAccess(FamilyAccessibility.UserAndDocument)]
    [FacadeComparer(typeof(HeightFromLevelMarkEqualityComparer))]
    public interface IHeightFromLevelMark : ISingleFamilyFacade
    {
        #region Properties

        /// <summary>
        /// The lock state here is None, whereas the elevation mark in IAdditionalLevelParameters is
        /// ReadOnly.
        /// </summary>
        [FamilyProperty(nameof(HeightFromLevelMark),
                        nameof(Resources.Strings.HeightFromLevelMark),
                        "Level",
                        PropertyEditMode.OwnerObject,
                        null,
                        LockState.None)]
        Meter HeightFromLevelMark { get; }

        #endregion
    }
}

namespace Galmeria.ModelsRepository.BasicData.Levels
{
    using Galmeria.ModelsRepository.BasicData.FacadeComparers;
    using Galmeria.ModelsRepository.PredefinedFamilies;
    using Galmeria.ModelsRepository.PredefinedFamilies.Enums;
    using Galmeria.Common.ValueObjects.Common;

    /// <summary>
    /// Carries a PredefinedFamily id but, unlike the height and current-level facades, no
    /// FamilyWithLimitedAccess attribute.
    /// </summary>
    [PredefinedFamily("{DB5DA313-FCB2-4E69-8E89-B895C4A8963E}", "Level")]
    [FacadeComparer(typeof(LevelEqualityComparer))]
    public interface ILevel : ILevelBoundary,
                              IDrawable,
                              IProductFilter
    {
        /// <summary>
        /// Label and LevelName are both Locked and grouped under Level. Label is shown with the
        /// LevelNumber resource key.
        /// </summary>
        [FamilyProperty(nameof(Label),
                        nameof(Resources.Strings.LevelNumber),
                        "Level",
                        PropertyEditMode.OwnerObject,
                        null,
                        LockState.Locked)]
        string Label { get; }

        /// <summary>
        /// The family property name is the literal StoreyName rather than nameof. Renaming
        /// LevelName therefore leaves the family name unchanged, so the two must not be assumed
        /// equal.
        /// </summary>
        [FamilyProperty("StoreyName",
                        nameof(Resources.Strings.LevelName),
                        "Level",
                        PropertyEditMode.OwnerObject,
                        null,
                        LockState.Locked)]
        string LevelName { get; }
    }
}

namespace Galmeria.ModelsRepository.BasicData.Levels
{
    using Galmeria.ModelsRepository.PredefinedFamilies;
    using Galmeria.ModelsRepository.PredefinedFamilies.Enums;
    using Galmeria.Common.ValueObjects.Common;

    /// <summary>
    /// Has no PredefinedFamily attribute of its own. Its four ReadOnly Length properties sit in the
    /// DesignParameters group and reach families through interfaces that extend it, such as ILevel.
    /// </summary>
    public interface ILevelBoundary : IDrawable,
                                      ISingleFamilyFacade
    {
        /// <summary>
        /// Each axis has a back and an ahead extent, and each property is paired with its own AxisX
        /// or AxisY resource key.
        /// </summary>
        [FamilyProperty(nameof(BackX),
                        nameof(Resources.Strings.AxisXBack),
                        "DesignParameters",
                        PropertyEditMode.OwnerObject,
                        null,
                        LockState.ReadOnly)]
        Length BackX { get; }

        [FamilyProperty(nameof(AheadX),
                        nameof(Resources.Strings.AxisXAhead),
                        "DesignParameters",
                        PropertyEditMode.OwnerObject,
                        null,
                        LockState.ReadOnly)]
        Length AheadX { get; }

        [FamilyProperty(nameof(BackY),
                        nameof(Resources.Strings.AxisYBack),
                        "DesignParameters",
                        PropertyEditMode.OwnerObject,
                        null,
                        LockState.ReadOnly)]
        Length BackY { get; }

        [FamilyProperty(nameof(AheadY),
                        nameof(Resources.Strings.AxisYAhead),
                        "DesignParameters",
                        PropertyEditMode.OwnerObject,
                        null,
                        LockState.ReadOnly)]
        Length AheadY { get; }
    }
}

namespace Galmeria.ModelsRepository.BasicData.Levels
{
    using Galmeria.ModelsRepository.BasicData.FacadeComparers;
    using Galmeria.ModelsRepository.DataProvider;
    using Galmeria.ModelsRepository.PredefinedFamilies;
    using Galmeria.ModelsRepository.PredefinedFamilies.Enums;

    [PredefinedFamily("{4808982D-5854-4C4D-9A67-F837C66A8D11}", "CurrentLevel")]
    [FamilyWithLimitedAccess(FamilyAccessibility.UserAndDocument)]
    [FacadeComparer(typeof(ProductCurrentLevelEqualityComparer))]
    public interface IProductCurrentLevel : ISingleFamilyFacade,
                                            IProductFilter
    {
        #region Properties

        /// <summary>
        /// ReferencedObjectId marks LevelId as the id of another object. Because of the StoreyId
        /// literal, the family name does not follow the C# property name.
        /// </summary>
        [ReferencedObjectId(ReferencedObjectType.Object)]
        [FamilyProperty("StoreyId",
                        nameof(Resources.Strings.CurrentLevel),
                        "Level",
                        PropertyEditMode.OwnerObject,
                        null,
                        LockState.ReadOnly)]
        InstanceId LevelId { get; }

        #endregion
    }
}

namespace Galmeria.ModelsRepository.BasicData.Levels
{
    using Galmeria.ModelsRepository.BasicData.FacadeComparers;
    using Galmeria.ModelsRepository.DataProvider;
    using Galmeria.ModelsRepository.PredefinedFamilies;
    using Galmeria.ModelsRepository.PredefinedFamilies.Enums;

    [PredefinedFamily("{A5198A1D-1C6F-4E7D-A973-6BD92DA065DA}", "LevelSelection")]
    [FacadeComparer(typeof(ViewCurrentLevelEqualityComparer))]
    public interface IViewCurrentLevel : ISingleFamilyFacade,
                                         IViewDocumentFamily
    {
        #region Properties

        /// <summary>
        /// Uses the same StoreyId name and CurrentLevel label as IProductCurrentLevel. This facade,
        /// however, has no access-limit attribute and sits on the view document side.
        /// </summary>
        [ReferencedObjectId(ReferencedObjectType.Object)]
        [FamilyProperty("StoreyId",
                        nameof(Resources.Strings.CurrentLevel),
                        "Level",
                        PropertyEditMode.OwnerObject,
                        null,
                        LockState.ReadOnly)]
        InstanceId LevelId { get; }

        #endregion
    }
}

namespace Galmeria.ModelsRepository.BasicData.Levels
{
    using Galmeria.ModelsRepository.BasicData.FacadeComparers;
    using Galmeria.ModelsRepository.DataProvider;
    using Galmeria.ModelsRepository.PredefinedFamilies;
    using Galmeria.ModelsRepository.PredefinedFamilies.Enums;
    using System.Collections.Generic;

    [PredefinedFamily("{9EABD751-63DC-40a0-9A1D-4E858BA35874}", "VisibleLevelsSelection")]
    [FacadeComparer(typeof(VisibleLevelsSelectionEqualityComparer))]
    public interface IVisibleLevelsSelection : ISingleFamilyFacade,
                                               IViewDocumentFilter,
                                               IProductFilter
    {
        #region Properties

        /// <summary>
        /// The family name HiddenStoreyIds is a literal that differs from HiddenLevelIds, while the
        /// label key is VisibleLevels. IReadOnlyList itself does not rule out duplicate ids.
        /// </summary>
        [FamilyProperty("HiddenStoreyIds",
                        nameof(Resources.Strings.VisibleLevels),
                        "Level",
                        PropertyEditMode.OwnerObject,
                        null,
                        LockState.ReadOnly)]
        IReadOnlyList<InstanceId> HiddenLevelIds { get; }

        #endregion
    }
}

/*
 * Declares a document-only predefined facade that holds the current table view profile's
 * RepositoryObjectId.
 */
namespace Galmeria.ModelsRepository.BasicData.TableView
{
    using Galmeria.ModelsRepository.BasicData.FacadeComparers;
    using Galmeria.ModelsRepository.DataProvider;
    using Resources;
    using Galmeria.ModelsRepository.PredefinedFamilies;
    using Galmeria.ModelsRepository.PredefinedFamilies.Enums;

    [PredefinedFamily("8262A286-AF0D-4D79-AC9D-6B52C4589D56", "CurrentTableViewProfile")]
    [FamilyWithLimitedAccess(FamilyAccessibility.Document)]
    [FacadeComparer(typeof(CurrentTableViewProfileEqualityComparer))]
    public interface ICurrentTableViewProfile : ISingleFamilyFacade
    {
        #region Properties

        /// <summary>
        /// Unlike most properties here, this one uses edit mode DocumentDefaultValueDefiner and is
        /// Locked. Its id is a RepositoryObjectId rather than an InstanceId.
        /// </summary>
        [FamilyProperty(nameof(ProfileProductId),
                        nameof(Strings.CurrentTableViewProfile),
                        "ViewParameters",
                        PropertyEditMode.DocumentDefaultValueDefiner,
                        null,
                        LockState.Locked)]
        RepositoryObjectId ProfileProductId { get; }

        #endregion
    }
}

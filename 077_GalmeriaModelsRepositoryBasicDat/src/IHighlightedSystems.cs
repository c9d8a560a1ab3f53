/*
 * Declares the HighlightedSystems view-document filter, which holds a list of system repository
 * ids.
 */
using Galmeria.ModelsRepository.BasicData.FacadeComparers;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.PredefinedFamilies;

namespace Galmeria.ModelsRepository.BasicData;

[PredefinedFamily("{3A5428A9-516C-42C9-8AE8-38E91EC71EEA}", "HighlightedSystems")]
[FacadeComparer(typeof(HighlightedSystemsEqualityComparer))]
public interface IHighlightedSystems : ISingleFamilyFacade, IViewDocumentFilter
{
    /// <summary>
    /// Stored as HighlightedSystemsProductIds under the parameter HighlightedSystems in the System
    /// group, and required-locked.
    /// </summary>
    [FamilyProperty("HighlightedSystemsProductIds", "HighlightedSystems", "System", LockState = LockState.Required)]
    IReadOnlyList<RepositoryObjectId> ExcludedFromHighlightingSystemsIds { get; }
}

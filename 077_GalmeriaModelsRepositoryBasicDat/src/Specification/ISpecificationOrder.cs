/*
 * Declares a predefined single-family facade on the view document side that maps object ids to
 * integers. Facades are compared by SpecificationOrderEqualityComparer.
 */
namespace Galmeria.ModelsRepository.BasicData.Specification
{
    using System.Collections.Generic;
    using Resources;
    using Galmeria.DataEnum;
    using Galmeria.Localization;
    using Galmeria.ModelsRepository.BasicData.FacadeComparers;
    using Galmeria.ModelsRepository.DataProvider;
    using Galmeria.ModelsRepository.PredefinedFamilies;
    using Galmeria.ModelsRepository.PredefinedFamilies.Enums;

    [PredefinedFamily("{8D153BA6-DA77-453e-9C3B-AD8D1DC2A3EC}", "SpecificationOrder")]
    [FacadeComparer(typeof(SpecificationOrderEqualityComparer))]
    public interface ISpecificationOrder : IViewDocumentFamily, ISingleFamilyFacade
    {
        #region Properties

        /// <summary>
        /// Edit mode and lock state are both None, and the property is grouped under
        /// ViewParameters. Being a dictionary, it holds at most one integer per InstanceId.
        /// </summary>
        [FamilyProperty(nameof(Order),
                        nameof(Strings.SpecificationOrder),
                        "ViewParameters",
                        PropertyEditMode.None,
                        null,
                        LockState.None)]
        IReadOnlyDictionary<InstanceId, int> Order { get; }

        #endregion
    }
}

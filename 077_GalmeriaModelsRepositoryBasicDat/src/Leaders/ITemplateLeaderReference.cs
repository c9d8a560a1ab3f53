using Galmeria.ModelsRepository.BasicData.FacadeComparers;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.PredefinedFamilies.Enums;
using static Galmeria.ModelsRepository.BasicData.Resources.Strings;

namespace Galmeria.ModelsRepository.BasicData.Leaders
{
    /// <summary>
    /// Ссылка на выноску применения шаблона.
    /// </summary>
    [PredefinedFamily("{7ED75F9A-C345-488C-98D1-A6D38FC5C926}", "LeaderByTemplate")] 
    [FamilyWithLimitedAccess(FamilyAccessibility.ReadOnly)]
    [FacadeComparer(typeof(TemplateLeaderReferenceEqualityComparer))]
    public interface ITemplateLeaderReference : IViewDocumentFamily, ISingleFamilyFacade
    {
        /// <summary>
        /// Идентификатор шаблона выноски в который входит это выноска как один из элементов.
        /// </summary>
        [PropertySerializedType(typeof(RepositoryObjectId))]
        [FamilyProperty(nameof(TemplateLeaderId), nameof(LeaderId), nameof(Leader), lockState: LockState.ReadOnly)]
        FamilyId TemplateLeaderId { get; }

        /// <summary>
        /// Идентификатор бимолекулы, которая имеет этот выносной знак.
        /// </summary>
        [PropertySerializedType(typeof(InstanceId))]
        [FamilyProperty(nameof(ProductInstanceId), nameof(ProductInstanceId), nameof(Leader), lockState: LockState.ReadOnly)]
        ProductInstanceId ProductInstanceId { get; }
    }
}

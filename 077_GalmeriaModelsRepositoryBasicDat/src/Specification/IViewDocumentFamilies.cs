/*
 * Declares two predefined single-family facades for specifications. One records whether an object
 * is included in the specification, together with a comment. The other holds a specification type
 * on the view document side.
 */
namespace Galmeria.ModelsRepository.BasicData.Specification
{
    using System.ComponentModel;
    using Resources;
    using Galmeria.DataEnum;
    using Galmeria.Localization;
    using Galmeria.ModelsRepository.BasicData.FacadeComparers;
    using Galmeria.ModelsRepository.PredefinedFamilies;
    using Galmeria.ModelsRepository.PredefinedFamilies.Enums;

    [PredefinedFamily("{92B6380B-848A-43C2-847B-C953A8285FCB}", "SpecificationProject")]
    [FamilyWithLimitedAccess(FamilyAccessibility.UserAndDocument)]
    [FacadeComparer(typeof(SpecificationProjectEqualityComparer))]
    public interface ISpecificationProject : ISingleFamilyFacade
    {
        #region Properties

        /// <summary>
        /// Both ISpecificationProject properties are ReadOnly, edited through OwnerObject and
        /// grouped under Specification. Access to the facade is limited to user and document.
        /// </summary>
        [FamilyProperty(nameof(IncludeInSpecification),
                        nameof(Strings.IncludeInSpecification),
                        "Specification",
                        PropertyEditMode.OwnerObject,
                        null,
                        LockState.ReadOnly)]
        bool IncludeInSpecification { get; }

        [FamilyProperty(nameof(Comment),
                        nameof(Strings.Comment),
                        "Specification",
                        PropertyEditMode.OwnerObject,
                        null,
                        LockState.ReadOnly)]
        string Comment { get; }

        #endregion
    }

    [PredefinedFamily("{136FC98A-4284-4C87-BED4-0657A60AB966}", "SpecificationType")]
    [FacadeComparer(typeof(SpecificationTypeEqualityComparer))]
    public interface ISpecificationType : IViewDocumentFamily, ISingleFamilyFacade
    {
        /// <summary>
        /// Here nameof(SpecificationType) names the type, not a Strings member. As a result, both
        /// the family name and the label key are the text SpecificationType, while the C# property
        /// is called Type.
        /// </summary>
        [FamilyProperty(nameof(SpecificationType),
                        nameof(SpecificationType),
                        "ViewParameters",
                        PropertyEditMode.None,
                        null,
                        LockState.ReadOnly)]
        SpecificationType Type { get; }
    }
}

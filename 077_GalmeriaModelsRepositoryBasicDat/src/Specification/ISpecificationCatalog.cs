/*
 * Declares a custom family facade that places an object in a specification chapter, chosen as a
 * CustomEnumValue, with an optional nullable description.
 */
namespace Galmeria.ModelsRepository.BasicData.Specification
{
    using ModelsRepository.PredefinedFamilies;
    using CommonValueObjects;

    [CustomFamilyFacade("3a065325-08ff-4f7c-9c82-cacd8a8530c6")]
    public interface ISpecificationCatalog : ICustomFamilyFacade
    {
        #region Properties

        [CustomFamilyProperty("098c0302-e396-45d2-85fc-acdaaeaf3d36")]
        CustomEnumValue SpecificationChapter { get; }

        [CustomFamilyProperty("cf179ad8-73b6-4374-aaf8-0fb2ef58428b")]
        string? Description { get; }

        #endregion
    }
}

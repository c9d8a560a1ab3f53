/*
 * Declares a custom family facade that holds a product's code and manufacturer. Both are nullable
 * strings keyed by their own CustomFamilyProperty ids.
 */
namespace Galmeria.ModelsRepository.BasicData.Specification
{
    using ModelsRepository.PredefinedFamilies;

    [CustomFamilyFacade("4b6e2d63-f271-4c68-b62f-86ad14ac4021")]
    public interface IProductManufacturer : ICustomFamilyFacade
    {
        #region Properties

        [CustomFamilyProperty("2dad7291-42ac-47f3-8e01-b59472773bcf")]
        string? Code { get; }

        [CustomFamilyProperty("ba5ef6fe-aedf-42a1-aaf6-fa91cd8719f0")]
        string? Manufacturer { get; }

        #endregion
    }
}

/*
 * Declares a custom family facade for product information: series, reference document, measure
 * unit, product name and weight. Each property is keyed by its own CustomFamilyProperty id.
 */
namespace Galmeria.ModelsRepository.BasicData.Specification
{
    using ModelsRepository.PredefinedFamilies;
    using CommonValueObjects;
    using Galmeria.Common.ValueObjects.Common;

    [CustomFamilyFacade("e3d134e7-7fbd-4b2f-966c-51369281df9d")]
    public interface IProductInformation : ICustomFamilyFacade
    {
        #region Properties

        /// <summary>
        /// The three string properties are nullable, whereas MeasureUnit and Weight are value
        /// objects declared without a nullable marker.
        /// </summary>
        [CustomFamilyProperty("b2610d92-5b26-4aac-86ae-86d614d053e3")]
        string? Series { get; }

        [CustomFamilyProperty("224aceee-27d3-47c8-863a-c1cd28422d90")]
        string? ReferenceDocument { get; }

        [CustomFamilyProperty("1c7c774f-db87-49b9-a74c-255ecb5c5448")]
        CustomEnumValue MeasureUnit { get; }

        [CustomFamilyProperty("0e3966da-ba7d-485a-ad8c-15bcb4b66d78")]
        string? ProductName { get; }

        [CustomFamilyProperty("513211c8-01ca-474b-a7ae-2539da5f3164")]
        Weight Weight { get; }

        #endregion
    }
}

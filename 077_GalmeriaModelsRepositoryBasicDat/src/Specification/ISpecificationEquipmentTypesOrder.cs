/*
 * Declares a custom family facade that holds a list of equipment types as CustomEnumValue items.
 */
namespace Galmeria.ModelsRepository.BasicData.Specification
{
    using System.Collections.Generic;
    using Galmeria.ModelsRepository.PredefinedFamilies;
    using CommonValueObjects;

    [CustomFamilyFacade(FacadeId)]
    public interface ISpecificationEquipmentTypesOrder : ICustomFamilyFacade
    {
        /// <summary>
        /// These public constants let other code cite the same ids. Because they are const, their
        /// values are compiled into callers, so changing them means rebuilding those callers.
        /// </summary>
        public const string FacadeId = "5165f611-e665-4267-9452-4bddb715a7c3";
        public const string EquipmentTypesPropertyId = "c41d9977-15fb-48c2-96aa-d063c0bd0277";

        [CustomFamilyProperty(EquipmentTypesPropertyId)]
        IReadOnlyList<CustomEnumValue> EquipmentTypes { get; }
    }
}

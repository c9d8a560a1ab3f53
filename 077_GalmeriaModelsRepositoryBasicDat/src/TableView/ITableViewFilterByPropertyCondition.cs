/*
 * Declares the facade for a single property condition: FilterByFamilyId is the InstanceId of the
 * by-family filter it sits under, and PropertyId, ReferenceValue and ComparisonOperator together
 * describe one comparison. Equality is handled by
 * TableViewFilterByPropertyConditionEqualityComparer.
 */
using Galmeria.CommonValueObjects;
using Galmeria.ModelsRepository.BasicData.FacadeComparers;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.PredefinedFamilies.Enums;

namespace Galmeria.ModelsRepository.BasicData.TableView
{
    [PredefinedFamily("A5760D5E-9875-4A04-BD52-34979E2E8277", "TableViewFilterByProperty")]
    [FamilyWithLimitedAccess(FamilyAccessibility.Inaccessible)]
    [FacadeComparer(typeof(TableViewFilterByPropertyConditionEqualityComparer))]
    public interface ITableViewFilterByPropertyCondition : IPredefinedFamilyFacade, IMultipleFamilyFacade
    {
        [FamilyProperty("FilterByFamilyId", "FilterByFamilyId", "TableViewFilterByProperty", PropertyEditMode.ReadOnly)]
        InstanceId FilterByFamilyId { get; }

        /// <summary>
        /// PropertyId is a DataValueFieldId marked EditableChangeEachTime, unlike the two
        /// EditableWithMultipleEditing properties below it; FilterByFamilyId alone is ReadOnly.
        /// </summary>
        [FamilyProperty("PropertyId", "PropertyId", "TableViewFilterByProperty", PropertyEditMode.EditableChangeEachTime)]
        DataValueFieldId PropertyId { get; }

        [FamilyProperty("ReferenceValue", "ReferenceValue", "TableViewFilterByProperty", PropertyEditMode.EditableWithMultipleEditing)]
        TypedObject ReferenceValue { get; }

        [FamilyProperty("ComparisonOperator", "ComparisonOperator", "TableViewFilterByProperty", PropertyEditMode.EditableWithMultipleEditing)]
        ComparisonOperator ComparisonOperator { get; }
    }
}

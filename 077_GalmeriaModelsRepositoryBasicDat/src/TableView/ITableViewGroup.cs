/*
 * Declares the facade for a table-view group, which nests groups by holding a ParentGroupId and
 * carries grouping, counter, ordering and empty-row layout settings. Only ParentGroupId is
 * ReadOnly; the rest allow multiple editing, and equality is decided by
 * TableViewGroupEqualityComparer.
 */
using Galmeria.ModelsRepository.BasicData.FacadeComparers;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.PredefinedFamilies.Enums;

namespace Galmeria.ModelsRepository.BasicData.TableView
{
    [PredefinedFamily("D61B6341-3F6E-45F3-A7E2-3B67D25D9B4B", "TableViewGroup")]
    [FamilyWithLimitedAccess(FamilyAccessibility.Inaccessible)]
    [FacadeComparer(typeof(TableViewGroupEqualityComparer))]
    public interface ITableViewGroup : IPredefinedFamilyFacade, IMultipleFamilyFacade
    {
        [FamilyProperty("ParentGroupId", "ParentGroupId", "TableViewGroup", PropertyEditMode.ReadOnly)]
        InstanceId ParentGroupId { get; }


        [FamilyProperty("GroupUp", "GroupUp", "TableViewGroup", PropertyEditMode.EditableWithMultipleEditing)]
        bool GroupUp { get; }


        /// <summary>
        /// Both counter properties are filed under the Counter group in their attributes rather
        /// than TableViewGroup; InitialValueSettingMethod chooses StartOver or ContinuePrevious, as
        /// declared in InitialValueSettingMethod.cs.
        /// </summary>
        [FamilyProperty("InitialValueSettingMethod", "InitialValueSettingMethod", "Counter", PropertyEditMode.EditableWithMultipleEditing)]
        InitialValueSettingMethod InitialValueSettingMethod { get; }


        [FamilyProperty("InitialCounterValue", "InitialCounterValue", "Counter", PropertyEditMode.EditableWithMultipleEditing)]
        int InitialCounterValue { get; }


        /// <summary>
        /// Index here is editable, whereas the Index on ITableViewFilter and
        /// ITableViewFilterByFamily is ReadOnly.
        /// </summary>
        [FamilyProperty("Index", "Index", "TableViewGroup", PropertyEditMode.EditableWithMultipleEditing)]
        int Index { get; }


        /// <summary>
        /// Both empty-row counts are uint, so negative counts cannot be stored.
        /// </summary>
        [FamilyProperty("NumberOfEmptyRowsBeforeSubGroups", "NumberOfEmptyRowsBeforeSubGroups", "TableViewGroup", PropertyEditMode.EditableWithMultipleEditing)]
        uint NumberOfEmptyRowsBeforeSubGroups { get; }


        [FamilyProperty("NumberOfEmptyRowsAfterSubGroups", "NumberOfEmptyRowsAfterSubGroups", "TableViewGroup", PropertyEditMode.EditableWithMultipleEditing)]
        uint NumberOfEmptyRowsAfterSubGroups { get; }
    }
}

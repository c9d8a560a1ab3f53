/*
 * Declares the read-only facade for a table-view column as a predefined family: each getter is
 * bound by a FamilyProperty attribute whose third argument is TableViewColumnReflection, and
 * equality between facades is delegated to TableViewColumnReflectionEqualityComparer. GroupId and
 * ColumnId are ReadOnly InstanceId values, while every other property is marked
 * EditableWithMultipleEditing.
 */
using System.Collections.Generic;
using Galmeria.ModelsRepository.BasicData.FacadeComparers;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.PredefinedFamilies.Enums;

namespace Galmeria.ModelsRepository.BasicData.TableView
{
    /// <summary>
    /// The attribute pairs a fixed GUID string with the family name, FamilyWithLimitedAccess
    /// declares the family inaccessible, and implementing IMultipleFamilyFacade sets it apart from
    /// the single-family profile facade.
    /// </summary>
    [PredefinedFamily("BCE553F3-3D2A-45AF-B569-A6FD72BF731D", "TableViewColumnReflection")]
    [FamilyWithLimitedAccess(accessibility: FamilyAccessibility.Inaccessible)]
    [FacadeComparer(typeof(TableViewColumnReflectionEqualityComparer))]
    public interface ITableViewColumnReflection : IPredefinedFamilyFacade, IMultipleFamilyFacade
    {
        /// <summary>
        /// Holds the owning group as an InstanceId; together with ColumnId it is one of only two
        /// properties here that cannot be edited.
        /// </summary>
        [FamilyProperty("GroupId", "GroupId", "TableViewColumnReflection", PropertyEditMode.ReadOnly)]
        InstanceId GroupId { get; }

        [FamilyProperty("ColumnId", "ColumnId", "TableViewColumnReflection", PropertyEditMode.ReadOnly)]
        InstanceId ColumnId { get; }

        /// <summary>
        /// JoinType takes one of OutputTheValue, Sum or Count, as declared in JoinType.cs.
        /// </summary>
        [FamilyProperty("JoinType", "JoinType", "TableViewColumnReflection", PropertyEditMode.EditableWithMultipleEditing)]
        JoinType JoinType { get; }

        [FamilyProperty("SortingType", "Sorting", "TableViewColumnReflection", PropertyEditMode.EditableWithMultipleEditing)]
        SortingType SortingType { get; }


        [FamilyProperty("Mask", "Mask", "TableViewColumnReflection", PropertyEditMode.EditableWithMultipleEditing)]
        string Mask { get; }

        [FamilyProperty("DefaultValueForAbsentProperties", "DefaultValueForAbsentProperties", "TableViewColumnReflection", PropertyEditMode.EditableWithMultipleEditing)]
        string DefaultValueForAbsentProperties { get; }

        /// <summary>
        /// The three identifier lists are typed as IReadOnlyList, so this facade offers callers no
        /// way to add or remove entries.
        /// </summary>
        [FamilyProperty("FamilyFieldIdentifiers", "FamilyFieldIdentifiers", "TableViewColumnReflection", PropertyEditMode.EditableWithMultipleEditing)]
        IReadOnlyList<FamilyFieldIdentifier> FamilyFieldIdentifiers { get; }

        [FamilyProperty("NestedFamilyFieldIdentifiers", "NestedFamilyFieldIdentifiers", "TableViewColumnReflection", PropertyEditMode.EditableWithMultipleEditing)]
        IReadOnlyList<NestedFamilyFieldIdentifier> NestedFamilyFieldIdentifiers { get; }

        [FamilyProperty("CounterIdentifiers", "CounterIdentifiers", "TableViewColumnReflection", PropertyEditMode.EditableWithMultipleEditing)]
        IReadOnlyList<InstanceId> CounterIdentifiers { get; }

        [FamilyProperty("SummationKind", "SummationKind", "TableViewColumnReflection", PropertyEditMode.EditableWithMultipleEditing)]
        SummationKind SummationKind { get; }

        [FamilyProperty("Separator", "Separator", "TableViewColumnReflection", PropertyEditMode.EditableWithMultipleEditing)]
        string Separator { get; }

        /// <summary>
        /// PostSummationMask and PostSummationCounterIdentifiers mirror Mask and
        /// CounterIdentifiers, using the same string and list-of-InstanceId types.
        /// </summary>
        [FamilyProperty("PostSummationMask", "PostsummationMask", "TableViewColumnReflection", PropertyEditMode.EditableWithMultipleEditing)]
        string PostSummationMask { get; }

        [FamilyProperty("PostSummationCounterIdentifiers", "CounterIdentifiers", "TableViewColumnReflection", PropertyEditMode.EditableWithMultipleEditing)]
        IReadOnlyList<InstanceId> PostSummationCounterIdentifiers { get; }

        /// <summary>
        /// A plain int: this interface sets no range, so any limit on priorities must come from the
        /// code that stores or reads them.
        /// </summary>
        [FamilyProperty("SortingPriority", "ColumnSortingPriority", "TableViewColumnReflection", PropertyEditMode.EditableWithMultipleEditing)]
        int SortingPriority { get; }
    }
}

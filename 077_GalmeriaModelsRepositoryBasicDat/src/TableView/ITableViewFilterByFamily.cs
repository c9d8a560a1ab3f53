/*
 * Declares the facade for a by-family filter entry: FilterId is the InstanceId of a filter, and
 * the remaining properties select a family and describe its condition, location, location level
 * and absence location. Every property is ReadOnly, and comparisons go through
 * TableViewFilterByFamilyEqualityComparer.
 */
using Galmeria.ModelsRepository.BasicData.FacadeComparers;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.PredefinedFamilies.Enums;

namespace Galmeria.ModelsRepository.BasicData.TableView
{
    [PredefinedFamily("B16A48CE-7EB8-44AA-9DC3-3CE069C2D941", "TableViewFilterByFamily")]
    [FamilyWithLimitedAccess(FamilyAccessibility.Inaccessible)]
    [FacadeComparer(typeof(TableViewFilterByFamilyEqualityComparer))]
    public interface ITableViewFilterByFamily : IPredefinedFamilyFacade, IMultipleFamilyFacade
    {
        [FamilyProperty("FilterId", "FilterId", "TableViewFilterByFamily", PropertyEditMode.ReadOnly)]
        InstanceId FilterId { get; }

        /// <summary>
        /// The getter is named SelectedFamilyFacadeId while its attribute name is SelectedFamilyId,
        /// and its type is a FamilyFacadeId rather than an InstanceId.
        /// </summary>
        [FamilyProperty("SelectedFamilyId", "SelectedFamilyId", "TableViewFilterByFamily", PropertyEditMode.ReadOnly)]
        FamilyFacadeId SelectedFamilyFacadeId { get; }

        /// <summary>
        /// Here the attribute's second argument reads ImposedCondition, whereas every other
        /// property in this interface repeats its first argument.
        /// </summary>
        [FamilyProperty("FamilyCondition", "ImposedCondition", "TableViewFilterByFamily", PropertyEditMode.ReadOnly)]
        FilterByFamilyCondition FamilyCondition { get; }

        [FamilyProperty("FamilyLocation", "FamilyLocation", "TableViewFilterByFamily", PropertyEditMode.ReadOnly)]
        FamilyLocation FamilyLocation { get; }

        /// <summary>
        /// FamilyLocationLevel is unsigned, so a level below zero cannot be stored.
        /// </summary>
        [FamilyProperty("FamilyLocationLevel", "FamilyLocationLevel", "TableViewFilterByFamily", PropertyEditMode.ReadOnly)]
        uint FamilyLocationLevel { get; }

        [FamilyProperty("AbsenceFamilyLocation", "AbsenceFamilyLocation", "TableViewFilterByFamily", PropertyEditMode.ReadOnly)]
        AbsenceFamilyLocation AbsenceFamilyLocation { get; }

        [FamilyProperty("Index", "Index", "TableViewFilterByFamily", PropertyEditMode.ReadOnly)]
        int Index { get; }
    }
}

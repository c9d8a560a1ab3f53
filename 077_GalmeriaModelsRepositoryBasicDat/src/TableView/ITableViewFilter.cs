/*
 * Declares the facade for a table-view filter, a multiple-family facade whose two properties, the
 * owning GroupId and an integer Index, are both read-only, with equality decided by
 * TableViewFilterEqualityComparer.
 */
using Galmeria.ModelsRepository.BasicData.FacadeComparers;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.PredefinedFamilies.Enums;

namespace Galmeria.ModelsRepository.BasicData.TableView
{
    [PredefinedFamily("E081F464-58C4-46BC-AA0D-D165EBC1F1FD", "TableViewFilter")]
    [FamilyWithLimitedAccess(FamilyAccessibility.Inaccessible)]
    [FacadeComparer(typeof(TableViewFilterEqualityComparer))]
    public interface ITableViewFilter : IPredefinedFamilyFacade, IMultipleFamilyFacade
    {
        [FamilyProperty("GroupId", "GroupId", "TableViewFilter", PropertyEditMode.ReadOnly)]
        InstanceId GroupId { get; }

        [FamilyProperty("Index", "Index", "TableViewFilter", PropertyEditMode.ReadOnly)]
        int Index { get; }
    }
}

/*
 * Declares the facade for a filter by referenced object, a multiple-family facade with one
 * read-only InstanceId, FilterByPropertyId, whose attribute name is PropertyFilterId; equality is
 * delegated to TableViewFilterByReferencedObjectEqualityComparer.
 */
using Galmeria.ModelsRepository.BasicData.FacadeComparers;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.PredefinedFamilies.Enums;

namespace Galmeria.ModelsRepository.BasicData.TableView
{
    [PredefinedFamily("B496BC6C-4A6C-4615-9FA2-1849C225B3E5", "TableViewFilterByReferencedObject")]
    [FamilyWithLimitedAccess(FamilyAccessibility.Inaccessible)]
    [FacadeComparer(typeof(TableViewFilterByReferencedObjectEqualityComparer))]
    public interface ITableViewFilterByReferencedObject : IPredefinedFamilyFacade, IMultipleFamilyFacade
    {
        [FamilyProperty("PropertyFilterId", "FilterByPropertyId", "TableViewFilterByReferencedObject", PropertyEditMode.ReadOnly)]
        InstanceId FilterByPropertyId { get; }
    }
}

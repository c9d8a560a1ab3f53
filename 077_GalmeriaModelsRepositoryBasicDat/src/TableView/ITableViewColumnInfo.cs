/*
 * Declares a predefined table view column facade that gives a column's width, display mode and
 * index, with access limited to the document. It extends IMultipleFamilyFacade, whereas the other
 * PredefinedFamily interfaces alongside it extend ISingleFamilyFacade. All three properties use
 * lock state None and edit mode OwnerObject, and all belong to the TableViewColumn group.
 */
namespace Galmeria.ModelsRepository.BasicData.TableView
{
    using Galmeria.ModelsRepository.BasicData.FacadeComparers;
    using Galmeria.ModelsRepository.PredefinedFamilies;
    using Galmeria.ModelsRepository.PredefinedFamilies.Enums;
    using Galmeria.Common.InternationalSystemOfUnits;

    [PredefinedFamily("F0A69B92-5ED1-41AA-AD3B-675ADCDB9E70", "TableViewColumn")]
    [FamilyWithLimitedAccess(FamilyAccessibility.Document)]
    [FacadeComparer(typeof(TableViewColumnEqualityComparer))]
    public interface ITableViewColumnInfo : IPredefinedFamilyFacade, IMultipleFamilyFacade
    {
        [FamilyProperty(nameof(ColumnWidth),
                        nameof(Resources.Strings.ColumnWidth),
                        "TableViewColumn",
                        PropertyEditMode.OwnerObject,
                        null,
                        LockState.None)]
        PositiveScalar ColumnWidth { get; }

        /// <summary>
        /// DisplayMode takes one of the three ColumnDisplayMode values declared beside this
        /// interface.
        /// </summary>
        [FamilyProperty(nameof(DisplayMode),
                        nameof(Resources.Strings.DisplayMode),
                        "TableViewColumn",
                        PropertyEditMode.OwnerObject,
                        null,
                        LockState.None)]
        ColumnDisplayMode DisplayMode { get; }

        /// <summary>
        /// Index is a plain int, and this interface sets no range on it.
        /// </summary>
        [FamilyProperty(nameof(Index),
                        nameof(Resources.Strings.Index),
                        "TableViewColumn",
                        PropertyEditMode.OwnerObject,
                        null,
                        LockState.None)]
        int Index { get; }
    }
}

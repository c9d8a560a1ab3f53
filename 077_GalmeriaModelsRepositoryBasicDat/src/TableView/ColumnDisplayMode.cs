/*
 * Chooses where a table view column is shown: in both the table view and the document, in the
 * table view only, or nowhere.
 */
namespace Galmeria.ModelsRepository.BasicData.TableView
{
    using Galmeria.DataEnum;
    using Galmeria.Localization;
    using Galmeria.ModelsRepository.BasicData.Resources;

    [DataEnum("A2431656-1FC9-49C4-AD14-9746F11F6AE6", false)]
    [LocalizeEnum(typeof(Strings), nameof(Strings.ColumnDisplayMode))]
    public enum ColumnDisplayMode
    {
        /// <summary>
        /// The constant numbers 0 to 2 match the implicit underlying values in declaration order.
        /// </summary>
        [DataEnumConstantName(0)]
        [LocalizeEnumMember(nameof(Strings.DisplayInTableViewAndDocument))]
        DisplayInTableViewAndDocument,

        [DataEnumConstantName(1)]
        [LocalizeEnumMember(nameof(Strings.DisplayOnlyInTableView))]
        DisplayOnlyInTableView,

        [DataEnumConstantName(2)]
        [LocalizeEnumMember(nameof(Strings.DoNotDisplay))]
        DoNotDisplay
    }
}

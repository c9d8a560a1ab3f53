/*
 * Defines one column of a schedule: its widths, its id, its name, whether it is hidden, its
 * heading and its format options.
 */
namespace Galmeria.RBim.RPlatform.General {

    public interface IRevitScheduleField
    {
        double GridColumnWidth { get; set; }
        double SheetColumnWidth { get; set; }
        IRevitScheduleFieldId FieldId { get; }
        string Name { get; }
        bool IsHidden { get; set; }
        string ColumnHeading { get; set; }
        IRevitFormatOptions GetFormatOptions();
        void SetFormatOptions(IRevitFormatOptions options);
    }
}

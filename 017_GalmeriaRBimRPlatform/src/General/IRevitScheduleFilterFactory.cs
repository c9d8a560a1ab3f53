/*
 * Builds schedule filters for a field id and a filter type. The overloads optionally take a
 * comparison value as an element id, a string or an int.
 */
namespace Galmeria.RBim.RPlatform.General {

    public interface IRevitScheduleFilterFactory
    {
        IRevitScheduleFilter CreateFilter(IRevitScheduleFieldId scheduleFieldId, RevitScheduleFilterType scheduleFilterType);
        /// <summary>
        /// The value overloads differ only in the type of the comparison value.
        /// </summary>
        IRevitScheduleFilter CreateFilter(IRevitScheduleFieldId scheduleFieldId, RevitScheduleFilterType scheduleFilterType, RevitElementId elementId);
        IRevitScheduleFilter CreateFilter(IRevitScheduleFieldId scheduleFieldId, RevitScheduleFilterType scheduleFilterType, string value);
        IRevitScheduleFilter CreateFilter(IRevitScheduleFieldId scheduleFieldId, RevitScheduleFilterType scheduleFilterType, int value);
    }
}

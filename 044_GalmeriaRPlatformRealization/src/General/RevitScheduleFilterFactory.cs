/*
 * Builds Revit schedule filters from platform field ids and filter types and returns them wrapped
 * in RevitScheduleFilter. Every overload casts the id to RevitScheduleFieldId and converts the
 * filter type by numeric value. The overloads differ by the comparison value they pass to the
 * Revit constructor: an element id, a string, an integer, or none.
 */
using Autodesk.Revit.DB;
using Galmeria.RPlatform.Realization.Extensions;
using Guard;
using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RPlatform.Realization.General
{
    internal sealed class RevitScheduleFilterFactory : IRevitScheduleFilterFactory
    {
        public IRevitScheduleFilter CreateFilter(IRevitScheduleFieldId scheduleFieldId,
            RevitScheduleFilterType scheduleFilterType, RevitElementId elementId)
        {
            Guard.ThrowIf.Argument.IsNull(scheduleFieldId, nameof(scheduleFieldId));
            Guard.ThrowIf.Argument.IsNull(elementId, nameof(elementId));

            // The enum conversion is numeric: a RevitScheduleFilterType member with value 2
            // becomes the ScheduleFilterType with value 2, so the two enums must keep matching
            // values.
            return new RevitScheduleFilter(new ScheduleFilter(((RevitScheduleFieldId)scheduleFieldId).ScheduleFieldId,
                (ScheduleFilterType)scheduleFilterType, elementId.ToRevitId()));
        }

        public IRevitScheduleFilter CreateFilter(IRevitScheduleFieldId scheduleFieldId,
            RevitScheduleFilterType scheduleFilterType, string value)
        {
            Guard.ThrowIf.Argument.IsNull(scheduleFieldId, nameof(scheduleFieldId));
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));

            return new RevitScheduleFilter(new ScheduleFilter(((RevitScheduleFieldId)scheduleFieldId).ScheduleFieldId,
                (ScheduleFilterType)scheduleFilterType, value));
        }

        public IRevitScheduleFilter CreateFilter(IRevitScheduleFieldId scheduleFieldId,
            RevitScheduleFilterType scheduleFilterType, int value)
        {
            // There is no value check here, because an int cannot be null.
            Guard.ThrowIf.Argument.IsNull(scheduleFieldId, nameof(scheduleFieldId));

            return new RevitScheduleFilter(new ScheduleFilter(((RevitScheduleFieldId)scheduleFieldId).ScheduleFieldId,
                (ScheduleFilterType)scheduleFilterType, value));
        }

        public IRevitScheduleFilter CreateFilter(IRevitScheduleFieldId scheduleFieldId,
            RevitScheduleFilterType scheduleFilterType)
        {
            // Builds a filter that carries no comparison value.
            Guard.ThrowIf.Argument.IsNull(scheduleFieldId, nameof(scheduleFieldId));

            return new RevitScheduleFilter(new ScheduleFilter(((RevitScheduleFieldId)scheduleFieldId).ScheduleFieldId,
                (ScheduleFilterType)scheduleFilterType));
        }
    }
}

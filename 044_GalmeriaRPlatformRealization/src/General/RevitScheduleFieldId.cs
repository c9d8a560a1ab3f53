/*
 * Holds a Revit ScheduleFieldId, so factories and definitions can cast the platform id back and
 * pass the Revit id on.
 */
using Autodesk.Revit.DB;
using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RPlatform.Realization.General
{
    internal sealed class RevitScheduleFieldId : IRevitScheduleFieldId
    {
        public RevitScheduleFieldId(ScheduleFieldId scheduleFieldId)
        {
            ScheduleFieldId = scheduleFieldId;
        }

        public ScheduleFieldId ScheduleFieldId { get; }
    }
}

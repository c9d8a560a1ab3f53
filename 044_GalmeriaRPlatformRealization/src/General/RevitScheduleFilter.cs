/*
 * Holds a Revit ScheduleFilter, which RevitScheduleDefinition.AddFilter unwraps through the public
 * Filter property.
 */
using Autodesk.Revit.DB;
using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RPlatform.Realization.General
{
    internal sealed class RevitScheduleFilter : IRevitScheduleFilter
    {
        public ScheduleFilter Filter { get; }

        public RevitScheduleFilter(ScheduleFilter filter)
        {
            Filter = filter;
        }
    }
}

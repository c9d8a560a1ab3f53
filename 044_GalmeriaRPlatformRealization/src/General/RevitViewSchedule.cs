/*
 * Wraps a Revit ViewSchedule, exposing its definition as one wrapper built at construction and
 * forwarding header grouping.
 */
using Autodesk.Revit.DB;
using Galmeria.RBim.RPlatform.General;
using Guard;
using Galmeria.RPlatform.Realization.Extensions;

namespace Galmeria.RPlatform.Realization.General
{
    internal sealed class RevitViewSchedule : RevitView, IRevitViewSchedule
    {
        /// <summary>
        /// The base View is only ever the ViewSchedule given to the constructor, so this cast
        /// holds.
        /// </summary>
        private ViewSchedule Schedule => View as ViewSchedule;

        public IRevitScheduleDefinition Definition { get; }

        public RevitViewSchedule(ViewSchedule viewSchedule) : base(viewSchedule)
        {
            // Built once, so its field cache lasts across reads of Definition.
            Definition = new RevitScheduleDefinition(viewSchedule.Definition);
        }

        public void GroupHeaders(int top, int left, int bottom, int right, string title)
        {
            Schedule.GroupHeaders(top, left, bottom, right, title);
        }
    }
}

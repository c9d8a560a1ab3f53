/*
 * Creates a Revit sort/group field for a platform field id, which must be a RevitScheduleFieldId;
 * the result affects a schedule only once it is passed to
 * RevitScheduleDefinition.AddSortGroupField.
 */
using Autodesk.Revit.DB;
using Galmeria.RBim.RPlatform.General;
using Guard;

namespace Galmeria.RPlatform.Realization.General
{
    internal sealed class RevitScheduleSortGroupFieldFactory : IRevitScheduleSortGroupFieldFactory
    {
        public IRevitScheduleSortGroupField CreateField(IRevitScheduleFieldId scheduleFieldId)
        {
            return new RevitScheduleSortGroupField(new ScheduleSortGroupField(((RevitScheduleFieldId)scheduleFieldId).ScheduleFieldId));
        }
    }
}

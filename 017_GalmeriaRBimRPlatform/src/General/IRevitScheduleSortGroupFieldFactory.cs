/*
 * Creates a sort or group field for a schedule field id.
 */
namespace Galmeria.RBim.RPlatform.General {

    public interface IRevitScheduleSortGroupFieldFactory
    {
        IRevitScheduleSortGroupField CreateField(IRevitScheduleFieldId scheduleFieldId);
    }
}

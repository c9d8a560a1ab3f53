/*
 * Creates regular or key schedules for a category in a document. It also exposes the factories for
 * sort or group fields and for filters.
 */
namespace Galmeria.RBim.RPlatform.General {

    public interface IRevitViewScheduleFactory
    {
        IRevitViewSchedule CreateSchedule(IRevitDocument document, RevitElementId categoryId, string viewName);
        IRevitViewSchedule CreateKeySchedule(IRevitDocument document, RevitElementId categoryId, string viewName);
        IRevitScheduleSortGroupFieldFactory ScheduleSortGroupFieldFactory { get; }
        IRevitScheduleFilterFactory ScheduleFilterFactory { get; }
    }
}

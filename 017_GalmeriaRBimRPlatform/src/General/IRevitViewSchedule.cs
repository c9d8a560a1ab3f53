/*
 * Defines a schedule view that exposes its definition. GroupHeaders merges the header cells within
 * the given bounds under a title.
 */
namespace Galmeria.RBim.RPlatform.General {

    public interface IRevitViewSchedule : IRevitView
    {
        IRevitScheduleDefinition Definition { get; }
        void GroupHeaders(int top, int left, int bottom, int right, string title);
    }
}

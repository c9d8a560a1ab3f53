namespace Galmeria.RBim.RPlatform.General
{
    /// <summary>
    /// A filter of a schedule.
    /// </summary>
    public interface IRevitScheduleFilter
    {
    }
}

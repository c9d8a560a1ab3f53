namespace Galmeria.RBim.RPlatform.General
{
    /// <summary>
    /// Identifies a field of a schedule.
    /// </summary>
    public interface IRevitScheduleFieldId
    {
    }
}

namespace Galmeria.Studio.Forms
{
    /// <summary>
    /// The host's licence state, set through DataGridObjects.Lcm (the CAD add-in sets it);
    /// IsComplete tells whether the full version is licensed (DataGridObjects.IsFv).
    /// </summary>
    public interface ILcm
    {
        bool IsComplete { get; }
    }
}

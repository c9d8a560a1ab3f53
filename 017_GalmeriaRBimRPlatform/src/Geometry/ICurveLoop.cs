namespace Galmeria.RBim.RPlatform.Geometry
{
    /// <summary>
    /// A loop of curves, e.g. a profile.
    /// </summary>
    public interface ICurveLoop
    {
    }
}

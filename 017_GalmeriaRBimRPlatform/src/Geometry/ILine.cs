namespace Galmeria.RBim.RPlatform.Geometry
{
    /// <summary>
    /// A straight curve.
    /// </summary>
    public interface ILine : ICurve
    {
    }
}

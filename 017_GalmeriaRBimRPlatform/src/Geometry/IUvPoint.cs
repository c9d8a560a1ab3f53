namespace Galmeria.RBim.RPlatform.Geometry
{
    /// <summary>
    /// A point in the parameter space of a face.
    /// </summary>
    public interface IUvPoint
    {
    }
}

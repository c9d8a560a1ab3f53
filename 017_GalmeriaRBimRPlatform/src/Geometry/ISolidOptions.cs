namespace Galmeria.RBim.RPlatform.Geometry
{
    /// <summary>
    /// Material and graphics style given to a created solid.
    /// </summary>
    public interface ISolidOptions
    {
    }
}

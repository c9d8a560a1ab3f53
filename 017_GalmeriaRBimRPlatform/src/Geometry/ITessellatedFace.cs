namespace Galmeria.RBim.RPlatform.Geometry
{
    /// <summary>
    /// A face given by its outer loop of vertices, for the tessellated shape builder.
    /// </summary>
    public interface ITessellatedFace
    {
    }
}

namespace Galmeria.EBimSerializer.Serialize.Shapes
{
    /// <summary>
    /// One graphic (shape) of an imported element.
    /// </summary>
    public interface IEBimGraphic
    {
    }
}

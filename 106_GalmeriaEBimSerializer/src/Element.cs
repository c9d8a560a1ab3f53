namespace Galmeria.EBimSerializer.Serialize
{
    /// <summary>
    /// An element read from an imported model; a point-based family is built for it.
    /// </summary>
    public class Element
    {
    }
}

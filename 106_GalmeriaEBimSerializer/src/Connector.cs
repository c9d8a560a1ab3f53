namespace Galmeria.EBimSerializer.Serialize
{
    /// <summary>
    /// A connector of an imported curve-based element.
    /// </summary>
    public class Connector
    {
    }
}

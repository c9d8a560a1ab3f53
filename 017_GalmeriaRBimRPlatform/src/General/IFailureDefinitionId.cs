namespace Galmeria.RBim.RPlatform.General
{
    /// <summary>
    /// Identifies a kind of failure (warning or error) the host posts.
    /// </summary>
    public interface IFailureDefinitionId
    {
    }
}

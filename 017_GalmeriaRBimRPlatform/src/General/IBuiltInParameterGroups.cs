namespace Galmeria.RBim.RPlatform.General
{
    /// <summary>
    /// The host's built-in parameter groups.
    /// </summary>
    public interface IBuiltInParameterGroups
    {
    }
}

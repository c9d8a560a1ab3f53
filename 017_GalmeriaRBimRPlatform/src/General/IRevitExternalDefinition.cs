namespace Galmeria.RBim.RPlatform.General
{
    /// <summary>
    /// A parameter definition read from a shared parameter file.
    /// </summary>
    public interface IRevitExternalDefinition
    {
    }
}

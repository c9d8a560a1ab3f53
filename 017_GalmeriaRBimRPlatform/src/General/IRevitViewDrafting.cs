namespace Galmeria.RBim.RPlatform.General
{
    /// <summary>
    /// A drafting view.
    /// </summary>
    public interface IRevitViewDrafting : IRevitView
    {
    }
}

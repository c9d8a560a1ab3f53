namespace Galmeria.Studio.Forms
{
    /// <summary>
    /// An object of a grid row that brings its derived values up to date; the grid calls Refresh
    /// after an edit and redraws its row.
    /// </summary>
    public interface IRefreshable
    {
        void Refresh();
    }
}

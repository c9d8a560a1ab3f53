namespace Galmeria.Data
{
    /// <summary>
    /// An object that sets itself up when it is created as a new row of its table (before it is
    /// saved to it).
    /// </summary>
    public interface IDbConstructObject
    {
        void OnCreateInDb();
    }
}

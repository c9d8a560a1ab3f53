namespace Galmeria.Data
{
    /// <summary>
    /// Anything that can report its data source. Both IDataObject and IDataSource extend this
    /// interface.
    /// </summary>
    public interface IDataSourceProvider
    {
        IDataSource DataSource { get; }
    }
}

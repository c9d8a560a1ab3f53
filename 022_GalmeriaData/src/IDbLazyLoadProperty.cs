namespace Galmeria.Data
{
    /// <summary>
    /// A property value that is loaded from the database only when first read: it is bound to the
    /// data object behind its owner.
    /// </summary>
    public interface IDbLazyLoadProperty
    {
        void SetDataObject(object owner, IDataObject dataObject);
    }
}

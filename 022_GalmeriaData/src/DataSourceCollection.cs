/*
 * Typed collection over a data domain's children, exposing DataSource items through the
 * IDataSource collection interface.
 */
using Galmeria.Studio.Tree;
using Galmeria.Platform;
using Galmeria.Studio;

namespace Galmeria.Data
{
    class DataSourceCollection : ItemCollectionAdapter<DataSource, IDataSource>, IDataSourceCollection
    {
        public DataSourceCollection(IItemComposite itemComposite) : base(itemComposite) { }
    }
}

/*
 * Tree item that groups the data sources of one data assembly inside a database and remembers the
 * last selected source. The domain collection adds no members to the base item collection.
 */
using Galmeria.Studio.Tree;

namespace Galmeria.Data
{
    public interface IDataDomain : IItemComposite
    {
        IDataSourceCollection DataSources { get; }
        IDataAssembly DataAssembly { get; }
        IDataBase DataBase { get; }


        IDataSource LastSelectedDataSource { get; set; }
    }

    public interface IDataDomainCollection : IItemCollection<IDataDomain>
    {
    }
}

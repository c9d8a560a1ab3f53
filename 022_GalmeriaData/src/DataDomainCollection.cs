/*
 * Collection adapter that presents an item composite's children as IDataDomain items.
 */
using Galmeria.Studio.Tree;

namespace Galmeria.Data
{
  class DataDomainCollection : ItemCollectionAdapter<DataDomain, IDataDomain>,
    IDataDomainCollection
  {
    public DataDomainCollection(IItemComposite itemComposite)
      : base(itemComposite)
    {
    }
  }
}

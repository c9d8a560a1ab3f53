/*
 * Typed collection over a composite's children, exposing DataObject items through the IDataObject
 * collection interface.
 */
using Galmeria.Studio.Tree;
using Galmeria.Studio;

namespace Galmeria.Data
{
    class DataObjectCollection : ItemCollectionAdapter<DataObject, IDataObject>, IDataObjectCollection 
    {
        public DataObjectCollection(IItemComposite itemComposite) : base(itemComposite) { }
    }
}

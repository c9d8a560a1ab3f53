/*
 * An enumerable list of composites addressed by index, where Add returns an int. CollectionChanged
 * reports changes through the standard CollectionChangeEventHandler.
 */
using System.Collections;
using System.ComponentModel;

namespace Galmeria.Studio.Tree {
    public interface IItems: IEnumerable {
        IItemComposite this[int index] { get; }
        int Count { get; }
        int Add(IItemComposite item);
        void Remove(IItemComposite item);
        event CollectionChangeEventHandler CollectionChanged;
    }
}

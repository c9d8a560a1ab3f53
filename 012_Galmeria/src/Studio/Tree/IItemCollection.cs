using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;

namespace Galmeria.Studio.Tree {
    
	/// <summary>
	/// Contains a list of items.
	/// </summary>
	public interface IItemCollection<T> : IList<T>, INotifyCollectionChanged,
        INotifyPropertyChanged
        where T : IItem {

        /// <summary>
        /// Get an TreeItem by index.
        /// </summary>
        new T this[int index] { get; }

        /// <summary>
        /// Get an item by name.
        /// </summary>
        T this[string name] { get; }
        
        /// <summary>
        /// The item collection's own change event, which carries ItemCollectionChangeEventArgs; it
        /// sits beside INotifyCollectionChanged.
        /// </summary>
        event EventHandler<ItemCollectionChangeEventArgs> CollectionChanged;

        /// <summary>
        /// Pair with EndUpdate to group many changes into one notification.
        /// </summary>
        void BeginUpdate();

        void EndUpdate();

        /// <summary>
        /// Removes every item for which the predicate returns true.
        /// </summary>
        void Remove(Func<T, bool> predicate);
	}
}

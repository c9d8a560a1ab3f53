/*
 * Adapts a typed IItemCollection<T> so it can be used as an IItemCollection<IItem>. Reads go
 * through the typed indexers and enumerator, which are virtual, so subclass overrides such as
 * filtering also shape the IItem view. Writes downcast the item with `as`, so an item that is not
 * a T reaches the base as null. Setting by index is not supported.
 */
namespace Galmeria.Studio.Tree
{
    using System;
    using System.Collections.Generic;
    using System.Collections;

    public class ItemCollectionDecorator<T> : ItemCollectionDecoratorBase<T>, IItemCollection<IItem>
        where T : class, IItem
    {
        public ItemCollectionDecorator(IItemCollection<T> list)
            : base(list)
        {
        }

        IItem IItemCollection<IItem>.this[int index]
        {
            get
            {
                // This goes through the virtual typed indexer, so overrides in subclasses apply
                // here too.
                return this[index];
            }
        }

        IItem IItemCollection<IItem>.this[string name]
        {
            get
            {
                return this[name];
            }
        }

        public void Remove(Func<IItem, bool> predicate)
        {
            base.Remove(predicate);
        }

        public void Add(IItem item)
        {
            // An item that is not a T is passed on as null.
            T t = item as T;
            base.Add(t);
        }

        public bool Contains(IItem item)
        {
            T t = item as T;
            return base.Contains(t);
        }

        /// <summary>
        /// This enumerates this collection, so any overridden enumerator decides what is copied.
        /// The array must have room from arrayIndex onward, or the write throws.
        /// </summary>
        public void CopyTo(IItem[] array, int arrayIndex)
        {
            int i = arrayIndex;
            foreach (T item in this)
            {
                array[i] = item;
                i++;
            }
        }

        public bool Remove(IItem item)
        {
            T t = item as T;
            return base.Remove(t);
        }

        /// <summary>
        /// This reuses the typed enumerator, so filtering overrides affect IItem enumeration as
        /// well.
        /// </summary>
        IEnumerator<IItem> IEnumerable<IItem>.GetEnumerator()
        {
            foreach (T item in this)
            {
                yield return item;
            }
        }

        int IList<IItem>.IndexOf(IItem item)
        {
            T t = item as T;
            return base.IndexOf(t);
        }

        void IList<IItem>.Insert(int index, IItem item)
        {
            T t = item as T;
            base.Insert(index, t);
        }

        IItem IList<IItem>.this[int index]
        {
            get
            {
                return this[index];
            }
            set
            {
                throw new NotSupportedException();
            }
        }
    }
}

/*
 * Exposes a typed item collection as a collection of the IItem interface, so code that only knows
 * IItem can read and change it. Members that take an IItem convert it with an as-cast, so an IItem
 * that is not a T arrives as null. They then call the typed members, where ItemCollectionBase's
 * Add, Insert and Remove set or clear the item's parent. Reads return the stored T values as
 * IItem.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Galmeria.Studio.Tree
{
    /// <summary>
    /// 项集合
    /// </summary>
    [Serializable]
    public class ItemCollection<T> : ItemCollectionBase<T>, IItemCollection<IItem>
           where T : Item
    {
        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="itemComposite"></param>
        public ItemCollection(IItemComposite itemComposite)
            : base(itemComposite)
        { }

        IItem IItemCollection<IItem>.this[int index]
        {
            get
            {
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

        #region ICollection
        /// <summary>
        /// Declaring IItemCollection&lt;IItem&gt; again here makes these members answer interface
        /// calls instead of ItemList's; base.Add here binds to ItemCollectionBase.Add, so the
        /// parent is set.
        /// </summary>
        void ICollection<IItem>.Add(IItem item)
        {
            T obj = item as T;
            base.Add(obj);
        }

        bool ICollection<IItem>.Contains(IItem item)
        {
            T obj = item as T;
            return base.Contains(obj);
        }

        void ICollection<IItem>.CopyTo(IItem[] array, int arrayIndex)
        {
            int i = arrayIndex;
            // Copies in enumeration order starting at arrayIndex; with 3 items and arrayIndex 2,
            // the array needs at least 5 slots.
            foreach (T item in this)
            {
                array[i] = item;
                i++;
            }
        }

        bool ICollection<IItem>.Remove(IItem item)
        {
            T obj = item as T;
            return base.Remove(obj);
        }

        IEnumerator<IItem> IEnumerable<IItem>.GetEnumerator()
        {
            foreach (T item in this)
            {
                yield return item;
            }
        }
        #endregion


        #region IList
        public int IndexOf(IItem item)
        {
            T obj = item as T;
            return base.IndexOf(obj);
        }

        public void Insert(int index, IItem item)
        {
            T obj = item as T;
            base.Insert(index, obj);
        }

        IItem IList<IItem>.this[int index]
        {
            get
            {
                return this[index];
            }
            set
            {
                T obj = value as T;
                this[index] = obj;
            }
        }
        #endregion
    }
}

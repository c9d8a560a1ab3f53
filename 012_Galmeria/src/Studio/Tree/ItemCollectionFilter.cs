/*
 * Shows only the items for which the virtual Filter returns true. The base Filter accepts
 * everything, so a subclass supplies the rule. Enumeration, both indexers, Count and Contains
 * recompute from the inner list on every call, so each access is linear and reflects the current
 * contents and filter state. This class does not override IndexOf, Insert or RemoveAt, so those
 * still use inner-list positions. Change notifications pass on only for accepted elements or
 * events with no element.
 */
namespace Galmeria.Studio.Tree
{
    using System;
    using System.Collections.Generic;
    using System.Collections;

    public class ItemCollectionFilter<T> : ItemCollectionDecorator<T>, IEnumerable where T : class, IItem
    {
        public ItemCollectionFilter(IItemCollection<T> list)
            : base(list)
        {
        }

        public virtual bool Filter(T value)
        {
            return true;
        }

        public override T this[int index]
        {
            get
            {
                // Positions count accepted items only. For inner [a, b, c] with b rejected, index
                // 1 passes a (acceptedIndex 0), skips b without incrementing, and returns c. An
                // out-of-range index returns null instead of throwing.
                int acceptedIndex = -1;
                foreach (T item in this)
                {
                    if (this.Filter(item) && (++acceptedIndex == index))
                    {
                        return item;
                    }
                }
                return default(T);
            }
        }

        public override T this[string name]
        {
            get
            {
                foreach (T item in this)
                {
                    if (Filter(item) && item.Name == name)
                        return item;
                }
                return null;

            }
        }

        public override int Count
        {
            get
            {
                int count = 0;
                foreach (T item in this)
                {
                    if (this.Filter(item))
                    {
                        count++;
                    }
                }
                return count;
            }
        }

        public override bool Contains(T item)
		{
			// An item the filter rejects reports false even when the inner list holds it.
			return (this.Filter(item) && base.Contains(item));
		}

		public override IEnumerator<T> GetEnumerator()
        {
            // This enumerates the inner list directly, because enumerating this would call back
            // into this same enumerator.
            foreach (T item in this._list)
            {
                if (this.Filter(item))
                {
                    yield return item;
                }
            }
        }

        protected override void OnCollectionChanged(object sender, ItemCollectionChangeEventArgs e)
        {
            // Events without an element are always forwarded. An element that is not a T reaches
            // Filter as null.
            if ((e.Element == null) || this.Filter(e.Element as T))
            {
                base.OnCollectionChanged(sender, e);
            }
        }
    }
}

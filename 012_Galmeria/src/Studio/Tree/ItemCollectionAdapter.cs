/*
 * Exposes an ItemCollection<T> of concrete items as IItemCollection<K>, and the second class also
 * as IItemCollection<K2>. Each interface call is turned into a call on the stored T type. Incoming
 * values are converted with "as", so a value that is not a T is passed on as null; Contains throws
 * ArgumentNullException for such a value instead. Outgoing items are cast up, which the constraint
 * T : K permits.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Galmeria.Studio.Tree
{
	[Serializable()]
	public class ItemCollectionAdapter<T, K> : ItemCollection<T>, IItemCollection<K>
		where T : Item, K
		where K : class, IItem
	{
		/// <summary>
		/// One converter exists per closed generic type, shared by all its instances; CopyTo uses
		/// it to turn the stored items into K.
		/// </summary>
		private static Converter<T, K> CastToKItem = (item) => (K)(object)item;

		#region Конструктор

		public ItemCollectionAdapter(Tree.IItemComposite itemComposite)
			: base(itemComposite)
		{
		}

		#endregion

		#region IItemCollection<K>

		K IItemCollection<K>.this[string name]
		{
			get { return (K)(object)this[name]; }
		}

		public void Remove(Func<K, bool> predicate)
		{
			// The explicitly typed T parameter stops this call from resolving back to this method,
			// so the predicate is called on each stored item as a K.
			Remove((T item) => predicate(item));
		}

		#endregion

		#region ICollection<K>

		void ICollection<K>.Add(K item)
		{
			var it = (item as T);
			base.Add(it);
		}

		bool ICollection<K>.Contains(K item)
		{
			var it = item as T;
			if (it == null)
			{
				throw new ArgumentNullException();
			}
			return this.Contains(it);
		}

		void ICollection<K>.CopyTo(K[] array, int arrayIndex)
		{
			var items = ToArray();
			IItem[] iitems = Array.ConvertAll(items, CastToKItem);
			iitems.CopyTo(array, arrayIndex);
		}

		bool ICollection<K>.Remove(K item)
		{
			var it = (item as T);
			return base.Remove(it);
		}

		#endregion

		#region IEnumerable<K>

		IEnumerator<K> IEnumerable<K>.GetEnumerator()
		{
			foreach (var item in this)
			{
				yield return (K)(object)item;
			}
		}

		#endregion

		#region IList<K>

		public int IndexOf(K item)
		{
			var it = (item as T);
			return base.IndexOf(it);
		}

		public void Insert(int index, K item)
		{
			var it = (item as T);
			base.Insert(index, it);
		}

		public new K this[int index]
		{
			get { return (K)(object)base[index]; }
			set
			{
				var it = (value as T);
				base[index] = it;
			}
		}

		#endregion
	}

	/// <summary>
	/// Adds a second view, IItemCollection&lt;K2&gt;, where K2 extends K1; the K1 members come from
	/// the base adapter.
	/// </summary>
	[Serializable()]
	public class ItemCollectionAdapter2<T, K1, K2> : ItemCollectionAdapter<T, K1>, IItemCollection<K2>
		where T : Item, K1, K2
		where K1 : class, IItem
		where K2 : class, IItem, K1
	{
		#region Конструктор

		public ItemCollectionAdapter2(Tree.IItemComposite itemComposite)
			: base(itemComposite)
		{
		}

		#endregion

		#region IItemCollection<K2>

		K2 IItemCollection<K2>.this[string name]
		{
			get { return (K2)(object)this[name]; }
		}

		public void Remove(Func<K2, bool> predicate)
		{
			Remove((T item) => predicate(item));
		}

		#endregion

		#region ICollection<K2>

		void ICollection<K2>.Add(K2 item)
		{
			var it = (item as T);
			base.Add(it);
		}

		bool ICollection<K2>.Contains(K2 item)
		{
			var it = item as T;
			if (it == null)
			{
				throw new ArgumentNullException();
			}
			return this.Contains(it);
		}

		void ICollection<K2>.CopyTo(K2[] array, int arrayIndex)
		{
			int i = arrayIndex;
			foreach (var item in this)
			{
				// A destination array that is too short throws IndexOutOfRangeException after the
				// earlier slots have been written.
				array[i] = item;
				i++;
			}
		}

		bool ICollection<K2>.Remove(K2 item)
		{
			var it = (item as T);
			return base.Remove(it);
		}

		#endregion

		#region IEnumerable<K2>

		IEnumerator<K2> IEnumerable<K2>.GetEnumerator()
		{
			foreach (var item in this)
			{
				yield return item;
			}
		}

		#endregion

		#region IList<K2>

		public int IndexOf(K2 item)
		{
			var it = (item as T);
			return base.IndexOf(it);
		}

		public void Insert(int index, K2 item)
		{
			var it = (item as T);
			base.Insert(index, it);
		}

		public new K2 this[int index]
		{
			get { return base[index] as K2; }
			// Here "base" is the K1 indexer of ItemCollectionAdapter, so the value reaches storage
			// through its "as T" conversion.
			set { base[index] = value; }
		}

		#endregion
	}

	
}

/*
 * Wraps a value in Value and lets callers reset it through Clear. The variants do nothing, set
 * Value to null, empty a collection in place or run a supplied delegate. Variants that require
 * new() can create the starting value themselves.
 */
using System;
using System.Collections.Generic;

namespace Galmeria.Utils.NetLib 
{
	/// <summary>
	/// Объект, у которого можно очистить результат метода (ещё можно очистить свойство и т.п.)
	/// </summary>
	public abstract class ClearableBase 
	{
		public abstract void Clear();
	}

	public abstract class ClearableBase<T> : ClearableBase 
	{
		/// <summary>
		/// То, что будет воззвращать метод (или На что ссылается другое свойство и т.п.)
		/// </summary>
		public T Value { get; set; }
	}


	public abstract class Clearable<T> : ClearableBase<T>
		where T : class, new()
	{
		public Clearable(T value) 
		{
			this.Value = value;
		}

		public Clearable()
			: this(new T())
		{
		}
	}


	public class ClearableEmpty<T> : Clearable<T>
		where T : class, new() 
	{
		public override void Clear()
		{
		}

		public ClearableEmpty()
			: base() 
		{
		}

		public ClearableEmpty(T value)
			: base(value) 
		{
		}
	}


	/// <summary>
	/// For reference types without a parameterless constructor, so the caller must supply the
	/// value.
	/// </summary>
	public class ClearableEmptyWithoutDefCtor<T> : ClearableBase<T>
		where T : class 
	{
		public override void Clear()
		{
		}

		public ClearableEmptyWithoutDefCtor(T value) 
		{
			this.Value = value;
		}
	}
	
	
	/// <summary>
	/// The parameterless constructor passes null, so Value starts as null even though T could be
	/// constructed.
	/// </summary>
	public class ClearableSetNull<T> : Clearable<T>
		where T : class, new()
	{
		public ClearableSetNull()
			: this(null) 
		{
		}
		
		public ClearableSetNull(T value)
			: base(value ) 
		{
		}

		public override void Clear()
		{
			this.Value = null;
		}
	}


	public class ClearableSetNullWithoutDefCtor<T> : ClearableBase<T>
		where T : class
	{
		public override void Clear()
		{
			this.Value = default(T);
		}

		public ClearableSetNullWithoutDefCtor(T value) 
		{
			this.Value = value;
		}
	}
	

	/// <summary>
	/// Clear empties the held collection in place and keeps the same instance. It throws
	/// NullReferenceException if the collection is null.
	/// </summary>
	public class ClearableList<T> : ClearableBase<ICollection<T>>
	{
		public ClearableList() :
			this(new List<T>()) 
		{
		}

		public ClearableList(ICollection<T> value)
		{
			base.Value = value; 
		}

		public override void Clear()
		{
			base.Value.Clear(); 
		}

		/// <summary>
		/// Hides the base property and returns null when the stored collection is not a
		/// List&lt;T&gt;, for example a HashSet&lt;T&gt; passed to the constructor.
		/// </summary>
		public new List<T> Value
		{
			get { return base.Value as List<T>; }
		}
	}


	public class ClearableDelgate<T> : Clearable<T>
		where T : class, new()
	{
		public delegate void ClearDelegate(ClearableDelgate<T> source);

		public ClearableDelgate(ClearDelegate action, T value) 
			: base(value)
		{
			Action = action;
		}

		public ClearableDelgate(ClearDelegate action)
			: this(action, new T())
		{
		}

		private ClearDelegate Action { get; set; }

		public override void Clear()
		{
			// Passes this instance so the delegate can reset or replace Value itself.
			Action(this); 
		}
	}
}

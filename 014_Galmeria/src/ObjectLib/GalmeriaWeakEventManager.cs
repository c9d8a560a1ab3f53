using System;
using System.Windows;

namespace Galmeria.Studio
{
	/// <summary>
	/// A weak event manager for one event of <typeparamref name="TSource"/>, given by the two accessors that add and
	/// remove a handler, so that a source does not keep its listeners alive. One manager per closed type (the
	/// type tells a listener's ReceiveWeakEvent which event arrived); the accessors of the first GetMgr call are kept.
	/// </summary>
	public class GalmeriaWeakEventManager<TSource, TArgs, TListener> : WeakEventManager
		where TSource : class
		where TArgs : EventArgs
		where TListener : class, IWeakEventListener
	{
		private Action<TSource, EventHandler<TArgs>> _add;
		private Action<TSource, EventHandler<TArgs>> _remove;

		public static GalmeriaWeakEventManager<TSource, TArgs, TListener> GetMgr(
			Action<TSource, EventHandler<TArgs>> add, Action<TSource, EventHandler<TArgs>> remove)
		{
			Type managerType = typeof(GalmeriaWeakEventManager<TSource, TArgs, TListener>);
			var manager = (GalmeriaWeakEventManager<TSource, TArgs, TListener>)GetCurrentManager(managerType);
			if (manager == null)
			{
				manager = new GalmeriaWeakEventManager<TSource, TArgs, TListener> { _add = add, _remove = remove };
				SetCurrentManager(managerType, manager);
			}
			return manager;
		}

		public void AddListener(TSource source, TListener listener)
		{
			ProtectedAddListener(source, listener);
		}

		public void RemoveListener(TSource source, TListener listener)
		{
			ProtectedRemoveListener(source, listener);
		}

		protected override void StartListening(object source)
		{
			_add((TSource)source, OnEvent);
		}

		protected override void StopListening(object source)
		{
			_remove((TSource)source, OnEvent);
		}

		private void OnEvent(object sender, TArgs e)
		{
			DeliverEvent(sender, e);
		}
	}
}

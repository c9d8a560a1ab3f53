/*
 * Wraps one object that is at once an in-memory store of graphic symbol data, a subscriber to two
 * event types and a disposable, so that every forwarded call runs inside a scope from a shared
 * scope manager. Dispose marks the manager and returns early if marking fails. Otherwise it waits
 * on the manager for open scopes and only then disposes the wrapped object, so the order of those
 * three steps matters. The constructor casts the same object to each interface it forwards to.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace Galmeria.GraphicSymbol
{
	using Galmeria.EventBroker;
	using Galmeria.EventBroker.Strategies;
	using Galmeria.GraphicSymbol;
	using Galmeria.Interceptors;
	using Guard;
	using Galmeria.Scaffolding;
	using System.Threading.Tasks;
	using Galmeria.GraphicSymbol.EventArgs;
	using System.Collections.Generic;

	[InterceptorProxyClass]
	[DebuggerStepThrough]
    internal sealed class GuardFromConcurrentDisposeForConcurrentGraphicSymbolDataInMemoryCache :System.IDisposable, IConcurrentGraphicSymbolDataInMemoryCache, Galmeria.EventBroker.IConcurrentEventSubscriber<object, Galmeria.GraphicSymbol.EventArgs.GraphicSymbolMetaDataCacheEntryUpdatedEventArgs, Galmeria.EventBroker.Strategies.IPublicationByTimerStrategy, Galmeria.EventBroker.Strategies.IAnyThreadExecutorStrategy>, Galmeria.EventBroker.IConcurrentEventSubscriber, Galmeria.EventBroker.IConcurrentEventSubscriber<object, Galmeria.GraphicSymbol.EventArgs.GraphicSymbolRemovedEventArgs, Galmeria.EventBroker.Strategies.IPublicationByTimerStrategy, Galmeria.EventBroker.Strategies.IAnyThreadExecutorStrategy>
    {
    	
    	private readonly DisposeBlockerScopeManager _disposeBlockerScopeManager;
    
		// ReSharper disable once InconsistentNaming
		private readonly System.IDisposable __item4;
    
		private readonly Galmeria.EventBroker.IConcurrentEventSubscriber __item0;
    
		// ReSharper disable once InconsistentNaming
		private readonly Galmeria.EventBroker.IConcurrentEventSubscriber<object, Galmeria.GraphicSymbol.EventArgs.GraphicSymbolMetaDataCacheEntryUpdatedEventArgs, Galmeria.EventBroker.Strategies.IPublicationByTimerStrategy, Galmeria.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item1;
    
		// ReSharper disable once InconsistentNaming
		private readonly Galmeria.EventBroker.IConcurrentEventSubscriber<object, Galmeria.GraphicSymbol.EventArgs.GraphicSymbolRemovedEventArgs, Galmeria.EventBroker.Strategies.IPublicationByTimerStrategy, Galmeria.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item2;
    
		private readonly IConcurrentGraphicSymbolDataInMemoryCache __item3;
    
		/// <summary>
		/// The null check has to precede the casts, because casting null to an interface yields
		/// null instead of throwing. An object missing any of the interfaces fails here with
		/// InvalidCastException.
		/// </summary>
		internal GuardFromConcurrentDisposeForConcurrentGraphicSymbolDataInMemoryCache(object __value)
		{
			Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
			_disposeBlockerScopeManager = new DisposeBlockerScopeManager();
			__item0 = (Galmeria.EventBroker.IConcurrentEventSubscriber)__value;
			__item1 = (Galmeria.EventBroker.IConcurrentEventSubscriber<object, Galmeria.GraphicSymbol.EventArgs.GraphicSymbolMetaDataCacheEntryUpdatedEventArgs, Galmeria.EventBroker.Strategies.IPublicationByTimerStrategy, Galmeria.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
			__item2 = (Galmeria.EventBroker.IConcurrentEventSubscriber<object, Galmeria.GraphicSymbol.EventArgs.GraphicSymbolRemovedEventArgs, Galmeria.EventBroker.Strategies.IPublicationByTimerStrategy, Galmeria.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
			__item3 = (Galmeria.GraphicSymbol.IConcurrentGraphicSymbolDataInMemoryCache)__value;
			__item4 = (System.IDisposable)__value;
		}
		
		public System.Threading.Tasks.Task OnRaise(Galmeria.EventBroker.EventPack<Galmeria.GraphicSymbol.EventArgs.GraphicSymbolMetaDataCacheEntryUpdatedEventArgs> pack)
		{
			// OnRaise is not async, so the scope ends as soon as the wrapped call returns its
			// Task; work still pending in that Task is no longer covered by the scope.
			using (_disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
			{
				return __item1.OnRaise(pack);
			}
		}
		
		public System.Threading.Tasks.Task OnRaise(Galmeria.EventBroker.EventPack<Galmeria.GraphicSymbol.EventArgs.GraphicSymbolRemovedEventArgs> pack)
		{
			using (_disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
			{
				// Dispatched through the removal-event subscriber view, with the same scope timing
				// as the other overload.
				return __item2.OnRaise(pack);
			}
		}
		
		public System.Collections.Generic.IReadOnlyList<GraphicSymbolData> Provide()
		{
			using (_disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
			{
				// The scope covers only the call that builds the list; reading the returned list
				// afterwards happens outside it.
				return __item3.Provide();
			}
		}
		
		public bool TryGetGraphicSymbolByPath(string path, [MaybeNullWhen(false)] out GraphicSymbolData data)
		{
			using (_disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
			{
				// The out value is passed straight through; the null-forgiving mark only quiets
				// the nullability check.
				return __item3.TryGetGraphicSymbolByPath(path, out data!);
			}
		}
		
		public void AddOrUpdate(GraphicSymbolData data)
		{
			using (_disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
			{
				// AddOrUpdate runs under the same kind of scope as the reads, so writes and reads
				// are held alike against the dispose path.
				__item3.AddOrUpdate(data);
			}
		}
		
		public void Dispose()
		{
			if (!_disposeBlockerScopeManager.TryMarkDisposed())
			{
				return;
			}
			// The wait comes after the marking and before the inner dispose, so calls that already
			// hold a scope finish before the wrapped object is released.
			_disposeBlockerScopeManager.WaitForAllScopesToComplete();
			__item4.Dispose();
		}
	}
}

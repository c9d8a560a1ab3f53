/*
 * Logging wrapper around one object that is at once an in-memory store of graphic symbol data, a
 * subscriber to two event types and a disposable. The constructor casts that object to each
 * interface once, and each public member forwards to the matching view. Each call is logged with
 * its arguments at debug level before it runs and with its result and elapsed milliseconds after.
 * Any exception is logged as a warning and then rethrown unchanged. Nothing is cached or altered,
 * so the wrapped object's own rules on ordering, threading and disposal still apply.
 */
using Galmeria.Common.Logging;

namespace Galmeria.GraphicSymbol
{
	using System;
	using System.Diagnostics;
	using System.Diagnostics.CodeAnalysis;
	using System.Collections.Generic;
	using System.Linq;
	using System.Text;
	using System.Threading.Tasks;
	using Galmeria.GraphicSymbol;
	using Galmeria.Interceptors;
	using Guard;

	[InterceptorProxyClass]
	[DebuggerStepThrough]
    internal sealed class CallLoggerForConcurrentGraphicSymbolDataInMemoryCache :System.IDisposable, IConcurrentGraphicSymbolDataInMemoryCache, Galmeria.EventBroker.IConcurrentEventSubscriber<object, Galmeria.GraphicSymbol.EventArgs.GraphicSymbolMetaDataCacheEntryUpdatedEventArgs, Galmeria.EventBroker.Strategies.IPublicationByTimerStrategy, Galmeria.EventBroker.Strategies.IAnyThreadExecutorStrategy>, Galmeria.EventBroker.IConcurrentEventSubscriber, Galmeria.EventBroker.IConcurrentEventSubscriber<object, Galmeria.GraphicSymbol.EventArgs.GraphicSymbolRemovedEventArgs, Galmeria.EventBroker.Strategies.IPublicationByTimerStrategy, Galmeria.EventBroker.Strategies.IAnyThreadExecutorStrategy>
    {
		// ReSharper disable once InconsistentNaming
		private readonly System.IDisposable __item4;
    
		private readonly Galmeria.EventBroker.IConcurrentEventSubscriber __item0;
    
		// ReSharper disable once InconsistentNaming
		private readonly Galmeria.EventBroker.IConcurrentEventSubscriber<object, Galmeria.GraphicSymbol.EventArgs.GraphicSymbolMetaDataCacheEntryUpdatedEventArgs, Galmeria.EventBroker.Strategies.IPublicationByTimerStrategy, Galmeria.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item1;
    
		// ReSharper disable once InconsistentNaming
		private readonly Galmeria.EventBroker.IConcurrentEventSubscriber<object, Galmeria.GraphicSymbol.EventArgs.GraphicSymbolRemovedEventArgs, Galmeria.EventBroker.Strategies.IPublicationByTimerStrategy, Galmeria.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item2;
    
		private readonly IConcurrentGraphicSymbolDataInMemoryCache __item3;
    
		private readonly Galmeria.Common.Logging.ILogger _logger;
    
		/// <summary>
		/// Every cast runs against the same object, so an object missing any of the five interfaces
		/// makes the constructor throw InvalidCastException. Casting null to an interface yields
		/// null rather than throwing, so the null check has to come before the casts.
		/// </summary>
		internal CallLoggerForConcurrentGraphicSymbolDataInMemoryCache(object __value, Galmeria.Common.Logging.ILogger logger)
		{
			Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
			Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
			_logger = logger;
			__item0 = (Galmeria.EventBroker.IConcurrentEventSubscriber)__value;
			__item1 = (Galmeria.EventBroker.IConcurrentEventSubscriber<object, Galmeria.GraphicSymbol.EventArgs.GraphicSymbolMetaDataCacheEntryUpdatedEventArgs, Galmeria.EventBroker.Strategies.IPublicationByTimerStrategy, Galmeria.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
			__item2 = (Galmeria.EventBroker.IConcurrentEventSubscriber<object, Galmeria.GraphicSymbol.EventArgs.GraphicSymbolRemovedEventArgs, Galmeria.EventBroker.Strategies.IPublicationByTimerStrategy, Galmeria.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
			__item3 = (Galmeria.GraphicSymbol.IConcurrentGraphicSymbolDataInMemoryCache)__value;
			__item4 = (System.IDisposable)__value;
		}
		
		public System.Threading.Tasks.Task OnRaise(Galmeria.EventBroker.EventPack<Galmeria.GraphicSymbol.EventArgs.GraphicSymbolMetaDataCacheEntryUpdatedEventArgs> pack)
		{
			// Both OnRaise overloads log under the same method-name constant, so only the
			// Arguments text, which spells out the event-args type, tells them apart.
			const string __methodName = "Galmeria.GraphicSymbol.ConcurrentGraphicSymbolDataInMemoryCache.OnRaise";
			var builder = new StringBuilder();
			builder.Append($"Galmeria.EventBroker.EventPack<Galmeria.GraphicSymbol.EventArgs.GraphicSymbolMetaDataCacheEntryUpdatedEventArgs> pack = {pack} ");
			_logger.Debug("{MethodName} is called {Arguments}", __methodName, builder.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{
		
				// The returned Task is logged and handed back as soon as OnRaise returns. The
				// elapsed time covers only the synchronous part, and only an exception thrown
				// before the Task is returned reaches the catch below; a fault inside the Task
				// does not.
				var res = __item1.OnRaise(pack);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName,  res, stopwatch.ElapsedMilliseconds);
				return res;
			}
			catch (Exception exception)
			{
				// The warning is written before the rethrow, so a failure appears once in this log
				// and then continues to the caller unchanged.
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
				throw;
			}
		}
		
		public System.Threading.Tasks.Task OnRaise(Galmeria.EventBroker.EventPack<Galmeria.GraphicSymbol.EventArgs.GraphicSymbolRemovedEventArgs> pack)
		{
			const string __methodName = "Galmeria.GraphicSymbol.ConcurrentGraphicSymbolDataInMemoryCache.OnRaise";
			var builder = new StringBuilder();
			builder.Append($"Galmeria.EventBroker.EventPack<Galmeria.GraphicSymbol.EventArgs.GraphicSymbolRemovedEventArgs> pack = {pack} ");
			_logger.Debug("{MethodName} is called {Arguments}", __methodName, builder.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{
		
				// Same flow as the other overload, but dispatched through the removal-event
				// subscriber view.
				var res = __item2.OnRaise(pack);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName,  res, stopwatch.ElapsedMilliseconds);
				return res;
			}
			catch (Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
				throw;
			}
		}
		
		/// <summary>
		/// Takes no arguments, so nothing is appended to the builder before the entry log.
		/// </summary>
		public System.Collections.Generic.IReadOnlyList<GraphicSymbolData> Provide()
		{
			const string __methodName = "Galmeria.GraphicSymbol.ConcurrentGraphicSymbolDataInMemoryCache.Provide";
			var builder = new StringBuilder();
			_logger.Debug("{MethodName} is called {Arguments}", __methodName, builder.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{
		
				// The list is passed to the logger as an object, and the caller receives the very
				// instance the wrapped call returned.
				var res = __item3.Provide();
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName,  res, stopwatch.ElapsedMilliseconds);
				return res;
			}
			catch (Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
				throw;
			}
		}
		
		public bool TryGetGraphicSymbolByPath(string path, [MaybeNullWhen(false)] out GraphicSymbolData data)
		{
			const string __methodName = "Galmeria.GraphicSymbol.ConcurrentGraphicSymbolDataInMemoryCache.TryGetGraphicSymbolByPath";
			var builder = new StringBuilder();
			// A null path renders as nothing inside the interpolated string, so in the log it
			// reads the same as an empty one.
			builder.Append($"string path = {path} ");
			_logger.Debug("{MethodName} is called {Arguments}", __methodName, builder.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{
		
				// The wrapped call sets the out value; the null-forgiving mark only quiets the
				// nullability check. The log records just the bool, never the data that was found.
				var res = __item3.TryGetGraphicSymbolByPath(path, out data!);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName,  res, stopwatch.ElapsedMilliseconds);
				return res;
			}
			catch (Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
				throw;
			}
		}
		
		public void AddOrUpdate(GraphicSymbolData data)
		{
			const string __methodName = "Galmeria.GraphicSymbol.ConcurrentGraphicSymbolDataInMemoryCache.AddOrUpdate";
			var builder = new StringBuilder();
			// Logs the data's ToString before forwarding. The call returns nothing, so the exit
			// entry carries only the elapsed time.
			builder.Append($"Galmeria.GraphicSymbol.GraphicSymbolData data = {data} ");
			_logger.Debug("{MethodName} is called {Arguments}", __methodName, builder.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{
		
				__item3.AddOrUpdate(data);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName,  stopwatch.ElapsedMilliseconds);
			}
			catch (Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
				throw;
			}
		}
		
		public void Dispose()
		{
			const string __methodName = "Galmeria.GraphicSymbol.ConcurrentGraphicSymbolDataInMemoryCache.Dispose";
			var builder = new StringBuilder();
			_logger.Debug("{MethodName} is called {Arguments}", __methodName, builder.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{
		
				// Disposal goes to the disposable view of the wrapped object; this wrapper holds
				// nothing of its own to release.
				__item4.Dispose();
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName,  stopwatch.ElapsedMilliseconds);
			}
			catch (Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
				throw;
			}
		}
	}
}

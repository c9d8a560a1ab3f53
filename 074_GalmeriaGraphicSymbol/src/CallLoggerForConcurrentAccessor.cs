/*
 * Wraps an object that is both a read/write accessor and disposable, and forwards each call to it
 * unchanged. Before each call it writes a debug entry with the arguments, and after it another
 * with the result and the elapsed milliseconds. A failing call is logged as a warning and rethrown
 * as is, so callers see the same exception and stack trace. The only state it holds is the logger
 * and two typed views of the same wrapped object.
 */
using Galmeria.Common.Logging;

namespace Galmeria.GraphicSymbol
{
	using System;
	using System.Diagnostics;
	using System.Diagnostics.CodeAnalysis;
	using System.Linq;
	using System.Text;
	using Galmeria.GraphicSymbol;
	using Galmeria.Interceptors;
	using Guard;

	[InterceptorProxyClass]
	[DebuggerStepThrough]
    internal sealed class CallLoggerForConcurrentAccessor :System.IDisposable, IConcurrentAccessor
    {
		// ReSharper disable once InconsistentNaming
		private readonly System.IDisposable __item1;
    
		private readonly IConcurrentAccessor __item0;
    
		private readonly Galmeria.Common.Logging.ILogger _logger;
    
		/// <summary>
		/// The single object is cast to both interfaces here, so an object that lacks either one
		/// fails with InvalidCastException at construction rather than on first use.
		/// </summary>
		internal CallLoggerForConcurrentAccessor(object __value, Galmeria.Common.Logging.ILogger logger)
		{
			Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
			Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
			_logger = logger;
			__item0 = (Galmeria.GraphicSymbol.IConcurrentAccessor)__value;
			__item1 = (System.IDisposable)__value;
		}
		
		public T PerformWithReadAccess<T>(Func<T> func)
		{
			const string __methodName = "Galmeria.GraphicSymbol.ConcurrentAccessor.PerformWithReadAccess";
			var builder = new StringBuilder();
			// A delegate does not override ToString, so this records only its type name, such as
			// System.Func`1[System.Int32], not what it does; a null func renders as nothing.
			builder.Append($"System.Func<T> func = {func} ");
			_logger.Debug("{MethodName} is called {Arguments}", __methodName, builder.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{
		
				var res = __item0.PerformWithReadAccess(func);
				stopwatch.Stop();
				// ElapsedMilliseconds is truncated to whole milliseconds, so a call taking 0.7 ms
				// logs 0.
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName,  res, stopwatch.ElapsedMilliseconds);
				return res;
			}
			catch (Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
				// The plain throw keeps the original stack trace; on this path the stopwatch is
				// left running and no elapsed time is logged.
				throw;
			}
		}
		
		public void PerformWithWriteAccess(Action action)
		{
			const string __methodName = "Galmeria.GraphicSymbol.ConcurrentAccessor.PerformWithWriteAccess";
			var builder = new StringBuilder();
			builder.Append($"System.Action action = {action} ");
			_logger.Debug("{MethodName} is called {Arguments}", __methodName, builder.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{
		
				__item0.PerformWithWriteAccess(action);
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
			const string __methodName = "Galmeria.GraphicSymbol.ConcurrentAccessor.Dispose";
			var builder = new StringBuilder();
			_logger.Debug("{MethodName} is called {Arguments}", __methodName, builder.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{
		
				__item1.Dispose();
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

/*
 * Logging wrapper that exposes only disposal. Dispose is forwarded to the wrapped object with a
 * debug entry before and a debug entry with elapsed milliseconds after, and a failure is logged as
 * a warning and rethrown.
 */
using Galmeria.Common.Logging;

namespace Galmeria.GraphicSymbol
{
	using System;
	using System.Diagnostics;
	using System.Diagnostics.CodeAnalysis;
	using System.Text;
	using Galmeria.GraphicSymbol;
	using Galmeria.Interceptors;
	using Guard;

	[InterceptorProxyClass]
	[DebuggerStepThrough]
    internal sealed class CallLoggerForGraphicSymbolInFileSystemWatcher :System.IDisposable
    {

		private readonly System.IDisposable __item0;
    
		private readonly Galmeria.Common.Logging.ILogger _logger;
    
		/// <summary>
		/// Takes IDisposable directly, so no cast is performed.
		/// </summary>
		internal CallLoggerForGraphicSymbolInFileSystemWatcher(System.IDisposable __value, Galmeria.Common.Logging.ILogger logger)
		{
			Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
			Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
			_logger = logger;
			__item0 = __value;
		}
		
		public void Dispose()
		{
			const string __methodName = "Galmeria.GraphicSymbol.GraphicSymbolInFileSystemWatcher.Dispose";
			var builder = new StringBuilder();
			_logger.Debug("{MethodName} is called {Arguments}", __methodName, builder.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{
		
				// Repeated calls are each forwarded and logged; whether a second dispose is
				// harmless depends on the wrapped object.
				__item0.Dispose();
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

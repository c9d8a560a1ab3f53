/*
 * Logging wrapper for a file-backed symbol lookup that forwards its one try-style call unchanged.
 * It logs the file argument before the call and the bool outcome with elapsed milliseconds after.
 * Any exception is logged as a warning and rethrown.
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
    internal sealed class CallLoggerForGraphicSymbolGlobalFileCache :IGraphicSymbolGlobalFileCache
    {

		private readonly IGraphicSymbolGlobalFileCache __item0;
    
		private readonly Galmeria.Common.Logging.ILogger _logger;
    
		internal CallLoggerForGraphicSymbolGlobalFileCache(Galmeria.GraphicSymbol.IGraphicSymbolGlobalFileCache __value, Galmeria.Common.Logging.ILogger logger)
		{
			Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
			Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
			_logger = logger;
			__item0 = __value;
		}
		
		public bool TryProvide(string file, [MaybeNullWhen(false)] out GraphicSymbolData data)
		{
			const string __methodName = "Galmeria.GraphicSymbol.GraphicSymbolGlobalFileCache.TryProvide";
			var builder = new StringBuilder();
			builder.Append($"string file = {file} ");
			_logger.Debug("{MethodName} is called {Arguments}", __methodName, builder.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{
		
				// The wrapped call sets data directly through the out parameter, and the log
				// records only the bool, not what was loaded. On false, data holds whatever the
				// wrapped call left in it.
				var res = __item0.TryProvide(file, out data!);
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
	}
}

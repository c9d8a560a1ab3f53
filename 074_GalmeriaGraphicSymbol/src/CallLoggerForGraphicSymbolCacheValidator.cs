/*
 * Logging wrapper for a cache validator that forwards its single check unchanged to the wrapped
 * instance. It writes a debug entry listing all three arguments before the call and a debug entry
 * with the bool result and elapsed milliseconds after. If the call fails, it logs a warning and
 * rethrows.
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
    internal sealed class CallLoggerForGraphicSymbolCacheValidator :IGraphicSymbolCacheValidator
    {

		private readonly IGraphicSymbolCacheValidator __item0;
    
		private readonly Galmeria.Common.Logging.ILogger _logger;
    
		/// <summary>
		/// Takes the validator interface directly, so no cast can fail and the compiler enforces
		/// the type; only null is checked at run time.
		/// </summary>
		internal CallLoggerForGraphicSymbolCacheValidator(Galmeria.GraphicSymbol.IGraphicSymbolCacheValidator __value, Galmeria.Common.Logging.ILogger logger)
		{
			Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
			Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
			_logger = logger;
			__item0 = __value;
		}
		
		public bool IsUpToDate(string graphicSymbolPath, string metaDataFile, string previewFile)
		{
			const string __methodName = "Galmeria.GraphicSymbol.GraphicSymbolCacheValidator.IsUpToDate";
			var builder = new StringBuilder();
			// Each argument is appended with a trailing space, so the three appear on one line in
			// call order.
			builder.Append($"string graphicSymbolPath = {graphicSymbolPath} ");
			builder.Append($"string metaDataFile = {metaDataFile} ");
			builder.Append($"string previewFile = {previewFile} ");
			_logger.Debug("{MethodName} is called {Arguments}", __methodName, builder.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{
		
				var res = __item0.IsUpToDate(graphicSymbolPath, metaDataFile, previewFile);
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

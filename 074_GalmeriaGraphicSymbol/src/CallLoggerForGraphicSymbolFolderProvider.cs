/*
 * Logging wrapper for a provider of symbol-related folders, forwarding two methods and two
 * read-only properties unchanged to the wrapped instance. Each member writes a debug entry on
 * entry and a debug entry with the returned value and elapsed milliseconds on exit. When the
 * wrapped member throws, it writes a warning and rethrows. Property reads are logged like method
 * calls, so each access, even a repeated one, produces its own entries.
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
    internal sealed class CallLoggerForGraphicSymbolFolderProvider :IGraphicSymbolFolderProvider
    {

		private readonly IGraphicSymbolFolderProvider __item0;
    
		private readonly Galmeria.Common.Logging.ILogger _logger;
    
		/// <summary>
		/// Because the parameter is typed, no cast can fail here, and every value returned comes
		/// from the wrapped provider.
		/// </summary>
		internal CallLoggerForGraphicSymbolFolderProvider(Galmeria.GraphicSymbol.IGraphicSymbolFolderProvider __value, Galmeria.Common.Logging.ILogger logger)
		{
			Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
			Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
			_logger = logger;
			__item0 = __value;
		}
		
		public string GetMetadataFolder(string filePath)
		{
			const string __methodName = "Galmeria.GraphicSymbol.GraphicSymbolFolderProvider.GetMetadataFolder";
			var builder = new StringBuilder();
			// A null filePath renders as nothing in the argument text, and the wrapped call still
			// receives the null.
			builder.Append($"string filePath = {filePath} ");
			_logger.Debug("{MethodName} is called {Arguments}", __methodName, builder.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{
		
				var res = __item0.GetMetadataFolder(filePath);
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
		
		public bool IsModelGraphicSymbol(string path)
		{
			const string __methodName = "Galmeria.GraphicSymbol.GraphicSymbolFolderProvider.IsModelGraphicSymbol";
			var builder = new StringBuilder();
			builder.Append($"string path = {path} ");
			_logger.Debug("{MethodName} is called {Arguments}", __methodName, builder.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{
		
				// The bool result is logged and returned as is; the wrapper adds no check of its
				// own on the path.
				var res = __item0.IsModelGraphicSymbol(path);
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
		
		public string ModelFolder
		{
			get
			{
				// get_ModelFolder follows the name the CLR gives a property getter, so property
				// reads are logged under an accessor-style name rather than the bare property
				// name.
				const string __methodName = "Galmeria.GraphicSymbol.GraphicSymbolFolderProvider.get_ModelFolder";
				var builder = new StringBuilder();
				_logger.Debug("{MethodName} is called {Arguments}", __methodName, builder.ToString());
				var stopwatch = Stopwatch.StartNew();
				try
				{
				
					var res = __item0.ModelFolder;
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
		
		public string ProgramFolder
		{
			get
			{
				const string __methodName = "Galmeria.GraphicSymbol.GraphicSymbolFolderProvider.get_ProgramFolder";
				var builder = new StringBuilder();
				// A getter takes no arguments, so nothing is appended to the builder before the
				// entry log.
				_logger.Debug("{MethodName} is called {Arguments}", __methodName, builder.ToString());
				var stopwatch = Stopwatch.StartNew();
				try
				{
				
					var res = __item0.ProgramFolder;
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
}

/*
 * Logs every call to the stream opener it wraps. Before opening it writes the path and access mode
 * at debug level; afterwards it writes the returned stream and elapsed milliseconds, or a warning
 * with the exception, which is rethrown. Opening itself is left entirely to the wrapped opener.
 */
#nullable enable

using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using Galmeria.Common.Logging;
using Galmeria.Interceptors;

namespace Galmeria.DataStream.Implementation 
{
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForFileStreamOpener
        : IStreamOpener
    {
        private readonly IStreamOpener __item0;
        private readonly ILogger _logger;
        internal CallLoggerForFileStreamOpener(
            IStreamOpener __value,
            ILogger logger)
        {
            ThrowIf.Argument.IsNull(__value, nameof(__value));
            ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = __value;
        }
        public Stream OpenStream(string url,bool isReadOnly)
        {
            const string __methodName =
"Galmeria.DataStream.Implementation.FileStreamOpener.OpenStream";
            var __sb = new StringBuilder();
            __sb.Append($"string url = {url} ");
            __sb.Append($"bool isReadOnly = {isReadOnly} ");
            _logger.Debug(
                "{MethodName} is called {Arguments}",
                __methodName,
                __sb
                    .ToString()); var __stopwatch = Stopwatch.StartNew();
            try
            {
                // The stopwatch covers only the wrapped call.
                var __result = __item0.OpenStream(
                    url,
                    isReadOnly);
                __stopwatch.Stop();
                _logger.Debug(
                    "{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                    __methodName,
                    __result,
                    __stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (Exception __e)
            {
                // Errors from the wrapped opener are logged and rethrown unchanged.
                _logger.Warning(
                    "{MethodName} throws {@Exception}",
                    __methodName,
                    __e);
                throw;
            }
        }
    }
}

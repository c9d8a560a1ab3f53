/*
 * Logs every call to the type-name cache it wraps. Before the call it writes the method name and
 * arguments at debug level; afterwards it writes the result and elapsed milliseconds, or a warning
 * with the exception before rethrowing it. Lookups and additions pass straight through, including
 * the out parameter of TryGetValue.
 */
#nullable enable

using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Galmeria.Common.Logging;
using Galmeria.Interceptors;

namespace Galmeria.DataStream.Implementation
{
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentTypeFullNamesCache
        : IConcurrentTypeFullNamesCache
    {
        /// <summary>
        /// The wrapped cache that does the real work.
        /// </summary>
        private readonly IConcurrentTypeFullNamesCache __item0;
        private readonly ILogger _logger;
        internal CallLoggerForConcurrentTypeFullNamesCache(
            IConcurrentTypeFullNamesCache __value,
            ILogger logger)
        {
            ThrowIf.Argument.IsNull(__value, nameof(__value));
            ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = __value;
        }
        public bool TryGetValue(string fullTypeName,[MaybeNullWhen(false)] out Type type)
        {
            const string __methodName =
"Galmeria.DataStream.Implementation.ConcurrentTypeFullNamesCache.TryGetValue";
            var __sb = new StringBuilder();
            __sb.Append($"string fullTypeName = {fullTypeName} ");
            _logger.Debug(
                "{MethodName} is called {Arguments}",
                __methodName,
                __sb.ToString()); var __stopwatch = Stopwatch.StartNew();
            try
            {
                // The out value comes straight from the wrapped cache; only the returned flag is
                // logged, not the type that was found.
                var __result = __item0.TryGetValue(
                    fullTypeName, out type);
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
                _logger.Warning(
                    "{MethodName} throws {@Exception}",
                    __methodName,
                    __e);
                throw;
            }
        }
        public void TryAdd(string fullTypeName,Type type)
        {
            const string __methodName =
"Galmeria.DataStream.Implementation.ConcurrentTypeFullNamesCache.TryAdd";
            var __sb = new StringBuilder();
            __sb.Append($"string fullTypeName = {fullTypeName} ");
            __sb.Append($"System.Type type = {type} ");
            _logger.Debug(
                "{MethodName} is called {Arguments}",
                __methodName,
                __sb.ToString()); var __stopwatch = Stopwatch.StartNew();
            try
            {
                __item0.TryAdd(fullTypeName, type);
                __stopwatch.Stop();
                // TryAdd returns nothing, so its success entry carries only the elapsed time.
                _logger.Debug(
                    "{MethodName} returns for {ElapsedTime} ms",
                    __methodName,
                    __stopwatch.ElapsedMilliseconds);
            }
            catch (Exception __e)
            {
                // A failure, such as a null argument rejected by the wrapped cache, is logged as a
                // warning and rethrown with its stack trace intact.
                _logger.Warning(
                    "{MethodName} throws {@Exception}",
                    __methodName,
                    __e);
                throw;
            }
        }
    }
}

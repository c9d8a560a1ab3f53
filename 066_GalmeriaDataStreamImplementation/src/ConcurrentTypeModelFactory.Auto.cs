/*
 * Logs every call to the type model factory it wraps. Before the call it writes a debug entry with
 * the schema argument; afterwards it writes either a debug entry with the returned model and
 * elapsed milliseconds, or a warning with the exception, which is rethrown. The model itself is
 * built entirely by the wrapped factory.
 */
#nullable enable

using System;
using System.Diagnostics;
using System.Text;
using Galmeria.Common.Logging;
using ProtoBuf.Meta;
using Galmeria.Interceptors;
using Galmeria.ModelsRepository.DataProvider;

namespace Galmeria.DataStream.Implementation 
{
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentTypeModelFactory
        : IConcurrentTypeModelFactory
    {
        private readonly IConcurrentTypeModelFactory __item0;
        private readonly ILogger _logger;
        internal CallLoggerForConcurrentTypeModelFactory(
            IConcurrentTypeModelFactory __value,
            ILogger logger)
        {
            ThrowIf.Argument.IsNull(__value, nameof(__value));
            ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = __value;
        }
        public TypeModel Create(IConcurrentTypeDefinitionSchema typeDefinitionSchema)
        {
            const string __methodName =
"Galmeria.DataStream.Implementation.ConcurrentTypeModelFactory.Create";
            var __sb = new StringBuilder();
            // The schema appears in the log through its ToString.
            __sb.Append($"Galmeria.ModelsRepository.DataProvider.IConcurrentTypeDefinitionSchema typeDefinitionSchema = {typeDefinitionSchema} ");
            _logger.Debug(
                "{MethodName} is called {Arguments}",
                __methodName,
                __sb
                    .ToString()); var __stopwatch = Stopwatch.StartNew();
            try
            {
                var __result = __item0.Create(typeDefinitionSchema);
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
                // Failures are logged without timing and rethrown unchanged by the bare throw.
                _logger.Warning(
                    "{MethodName} throws {@Exception}",
                    __methodName,
                    __e);
                throw;
            }
        }
    }
}

/*
 * Wraps another serializer factory and logs each `Create` call. It logs the call with its argument
 * at debug level, then times the wrapped call. On success it logs the result and elapsed
 * milliseconds; on failure it logs the exception as a warning and rethrows it. The logged method
 * name is the fixed text of the wrapped factory's `Create`, not this class.
 */
using System.Diagnostics;
using System.Text;
using Galmeria.Interceptors;
using Galmeria.ModelsRepository.DataProvider.TypesConverters.Serialization;
using Galmeria.Common.Logging;

namespace Galmeria.ModelsRepository.DataProvider.Serialization.Implementation;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentCustomTypeSerializerFactory : IConcurrentCustomTypeSerializerFactory
{
    /// <summary>
    /// Inner factory that does the real work. The constructor rejects null for it and for the
    /// logger.
    /// </summary>
    private readonly IConcurrentCustomTypeSerializerFactory __item0;

    internal CallLoggerForConcurrentCustomTypeSerializerFactory(
        IConcurrentCustomTypeSerializerFactory __value,
        ILogger                                logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        __item0 = __value;
    }
    
    private readonly ILogger _logger;

    public IConcurrentCustomTypeSerializer Create(IEnumerable<ITypeDefinition> typeDefinitions)
    {
        var methodName = "Galmeria.ModelsRepository.DataProvider.Serialization.Implementation.ConcurrentCustomTypeSerializerFactory.Create";
        var arguments  = new StringBuilder();
        // Interpolation uses the sequence's `ToString()`, so the log shows that text rather than
        // the listed definitions.
        arguments.Append($"System.Collections.Generic.IEnumerable<Galmeria.ModelsRepository.DataProvider.ITypeDefinition> typeDefinitions = {typeDefinitions} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        var stopwatch = Stopwatch.StartNew();
        try
        {
            var result = __item0.Create(typeDefinitions);
            // The stopwatch is stopped before logging, so logging time is not part of the reported
            // milliseconds.
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            // A bare `throw` keeps the original stack trace, so callers see the inner factory's
            // exception unchanged.
            throw;
        }
    }
}

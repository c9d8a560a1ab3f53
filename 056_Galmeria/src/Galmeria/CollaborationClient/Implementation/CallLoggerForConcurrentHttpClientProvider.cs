/*
 * Wraps an object that must implement both IConcurrentHttpClientProvider and IDisposable, and logs
 * each Provide and Dispose call on it. A Debug entry is written before the call and another with
 * the elapsed milliseconds after it. If the call throws, a Warning is logged and the exception is
 * rethrown.
 */
using Galmeria.Interceptors;
using Galmeria.Common.Logging;
using Guard;
using System;
using System.Diagnostics;
using System.Net.Http;
using System.Text;

namespace Galmeria.CollaborationClient.Implementation;


#nullable disable
[DebuggerStepThrough]
[InterceptorProxyClassAttribute()]
internal sealed class CallLoggerForConcurrentHttpClientProvider
    : System.IDisposable, IConcurrentHttpClientProvider
{
    /// <summary>
    /// The same wrapped object seen through both interfaces, so each member forwards to the
    /// matching one.
    /// </summary>
    private readonly IConcurrentHttpClientProvider __item0;
    private readonly System.IDisposable __item1;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentHttpClientProvider(object __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, "__value");
        Guard.ThrowIf.Argument.IsNull(logger, "logger");
        _logger = logger;
        // The casts throw InvalidCastException if the object lacks either interface, so a mismatch
        // fails at construction rather than at the first call.
        __item0 = (IConcurrentHttpClientProvider)__value;
        __item1 = (System.IDisposable)__value;
    }

    public HttpClient Provide()
    {
        var methodName = "Galmeria.CollaborationClient.Implementation.ConcurrentHttpClientProvider.Provide";
        var stringBuilder = new StringBuilder();
        _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try{
        // The HttpClient is returned unchanged; this wrapper neither keeps it nor disposes it.
        var returnValue = __item0.Provide();
        stopwatch.Stop();
        // The logged return value is the HttpClient instance itself, passed to the logger as an
        // object.
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
        return returnValue;
        }
        catch(Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception); 
            throw;
        }
    }

    public void Dispose()
    {
        var methodName = "Galmeria.CollaborationClient.Implementation.ConcurrentHttpClientProvider.Dispose";
        var stringBuilder = new StringBuilder();
        _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try{
        // Dispose goes through the IDisposable view of the wrapped object, and the elapsed time
        // covers only that call.
        __item1.Dispose();
        stopwatch.Stop();
        _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch(Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception); 
            throw;
        }
    }
}
#nullable restore

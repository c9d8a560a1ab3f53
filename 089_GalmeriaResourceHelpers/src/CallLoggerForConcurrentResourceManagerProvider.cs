/*
 * Wraps another resource manager provider and logs each call to it. The argument is logged at
 * debug level before the call, and the returned manager and elapsed milliseconds are logged after
 * it returns. An exception is logged as a warning and rethrown unchanged. Both overloads take the
 * same path: build the argument text, start a stopwatch, delegate to the wrapped instance, stop
 * the timer, then log. The wrapped provider and the logger are set once in the constructor.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Resources;
using System.Text;
using Galmeria.Interceptors;
using Galmeria.Common.Logging;
using static Guard.ThrowIf;

namespace Galmeria.ResourceHelpers;

[InterceptorProxyClass]
[DebuggerStepThrough]
public sealed class CallLoggerForConcurrentResourceManagerProvider : IConcurrentResourceManagerProvider
{
    internal CallLoggerForConcurrentResourceManagerProvider(IConcurrentResourceManagerProvider __value, ILogger logger)
    {
        // Both arguments are rejected when null, so the logging methods never dereference a null
        // field.
        Argument.IsNull(__value, nameof(__value));
        Argument.IsNull(logger, nameof(logger));

        _logger = logger;
        __item0 = __value;
    }

    private readonly IConcurrentResourceManagerProvider __item0;
    private readonly ILogger _logger;

    public ResourceManager Provide(Type type)
    {
        // Both overloads use the same method name, so their log lines differ only in the argument
        // text.
        const string methodName = "Galmeria.ResourceHelpers.ConcurrentResourceManagerProvider.Provide";
        var arguments = new StringBuilder();
        arguments.Append($"System.Type type = {type} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        var stopwatch = Stopwatch.StartNew();
        try
        {
            var returnValue = __item0.Provide(type);
            // The timer stops before logging, so the reported time covers only the wrapped call;
            // no time is logged when that call throws.
            stopwatch.Stop();

            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue,
                stopwatch.ElapsedMilliseconds);
            return returnValue;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            // A bare rethrow keeps the original stack trace for the caller.
            throw;
        }
    }

    public ResourceManager Provide(PropertyInfo propertyInfo)
    {
        const string methodName = "Galmeria.ResourceHelpers.ConcurrentResourceManagerProvider.Provide";
        var arguments = new StringBuilder();
        arguments.Append($"System.Reflection.PropertyInfo propertyInfo = {propertyInfo} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        var stopwatch = Stopwatch.StartNew();
        try
        {
            var returnValue = __item0.Provide(propertyInfo);
            stopwatch.Stop();

            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue,
                stopwatch.ElapsedMilliseconds);
            return returnValue;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }
}

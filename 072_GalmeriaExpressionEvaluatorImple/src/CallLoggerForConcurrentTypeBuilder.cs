/*
 * Wraps another type builder and logs each GenerateType call. The inputs and call start go to
 * Debug, followed by the returned Type and the elapsed whole milliseconds. An exception is written
 * as a Warning and rethrown unchanged. The creator delegate passes straight from the wrapped
 * builder to the caller and is not logged.
 */
using System.Diagnostics;
using Galmeria.Interceptors;
using Galmeria.Collections.WriteProtected.ReadOnly.List;
using Galmeria.Common.Logging;

namespace Galmeria.ExpressionEvaluator.Implementation;

/// <summary>
/// Logs the calls to a thread-safe type builder.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentTypeBuilder : IConcurrentTypeBuilder
{
    internal CallLoggerForConcurrentTypeBuilder(IConcurrentTypeBuilder value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(value);
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        _item0 = value;
    }

    public Type GenerateType(ExpressionEvaluationContext evaluationContext, ReadOnlyList<ICustomFunction> customFunctions, ValueTypeConvertersCollection convertersCollection, string customConversionMethodName, out Func<ExpressionEvaluationContext, object?> creator)
    {
        var methodName = "Galmeria.ExpressionEvaluator.Implementation.ConcurrentTypeBuilder.GenerateType";
        var stringBuilder = new StringBuilder();
        stringBuilder.Append($"Galmeria.ExpressionEvaluator.ExpressionEvaluationContext evaluationContext = {evaluationContext} ");
        // customFunctions is written as fixed text, so the entry never shows which functions were
        // passed.
        stringBuilder.Append($"Galmeria.Collections.WriteProtected.ReadOnly.List.ReadOnlyList<Galmeria.ExpressionEvaluator.ICustomFunction> customFunctions = RefLike type without ToString() method ");
        stringBuilder.Append($"Galmeria.ExpressionEvaluator.Implementation.ValueTypeConvertersCollection convertersCollection = {convertersCollection} ");
        stringBuilder.Append($"string customConversionMethodName = {customConversionMethodName} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
        var stopwatch = Stopwatch.StartNew();

        try
        {
            // creator is assigned by the wrapped builder and handed back untouched.
            var returnValue = _item0.GenerateType(evaluationContext, customFunctions, convertersCollection, customConversionMethodName, out creator);
            stopwatch.Stop();
            // The Type is rendered through its ToString, which prints the type's name.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
            return returnValue;
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }

    private readonly ILogger _logger;
    private readonly IConcurrentTypeBuilder _item0;
}

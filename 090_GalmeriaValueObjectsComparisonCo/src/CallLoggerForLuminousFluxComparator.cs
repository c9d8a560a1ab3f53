/*
 * Adds call logging around an existing value-object comparator without changing its answers. Every
 * member logs an entry message, times the forwarded call with a stopwatch, and logs the returned
 * value with the elapsed milliseconds. On an exception it logs a warning and rethrows, leaving the
 * exception for the caller exactly as the inner comparator threw it. The inner comparator and the
 * logger are passed in together and stored read-only.
 */
using System.Diagnostics;
using System.Text;
using Galmeria.Interceptors;
using Galmeria.Collections.WriteProtected.Constant.List;
using Galmeria.Common.Logging;

namespace Galmeria.ValueObjectsComparison.Comparators;

/// <summary>
/// The debugger steps through these members, so stepping into a call reaches the inner comparator
/// rather than this logging code.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
[Galmeria.Interceptors.InterceptorProxyClassAttribute]
internal sealed class CallLoggerForLuminousFluxComparator : global::Galmeria.ValueObjectsComparison.IValueObjectComparator
{
    /// <summary>
    /// Both dependencies are required. The guard calls below run before either one is stored.
    /// </summary>
    internal CallLoggerForLuminousFluxComparator(global::Galmeria.ValueObjectsComparison.IValueObjectComparator __value, global::Galmeria.Common.Logging.ILogger logger)
    {
        global::Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        global::Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        __item0 = __value;
    }

    public bool IsConditionTrue(global::Galmeria.ModelsRepository.DataProvider.ComparisonOperator comparisonOperator, object leftOperand, object rightOperand)
    {
        // This fixed string identifies the call in the logs, independent of the wrapper class's
        // own name.
        const string methodName = "Galmeria.ValueObjectsComparison.Comparators.LuminousFluxComparator.IsConditionTrue";
        StringBuilder arguments = new StringBuilder();
        // The interpolated operator and operands use their default string forms. A null operand
        // contributes nothing after the equals sign.
        arguments.Append($"Galmeria.ModelsRepository.DataProvider.ComparisonOperator comparisonOperator = {comparisonOperator} ");
        arguments.Append($"object leftOperand = {leftOperand} ");
        arguments.Append($"object rightOperand = {rightOperand} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        // The timer starts after the entry log so that only the forwarded call is measured.
        var startedAt = Stopwatch.StartNew();
        try
        {
            var __returnValue = __item0.IsConditionTrue(comparisonOperator, leftOperand, rightOperand);
            startedAt.Stop();
            // Whole milliseconds are logged, truncated, so any call shorter than 1 ms reports 0.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __returnValue, startedAt.ElapsedMilliseconds);
            return __returnValue;
        }
        catch (global::System.Exception ex)
        {
            // The exception is logged as a warning, then the bare throw rethrows it with its
            // original stack trace. No elapsed time is logged on this path.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }

    public System.Type SupportedType
    {
        get
        {
            const string methodName = "Galmeria.ValueObjectsComparison.Comparators.LuminousFluxComparator.get_SupportedType";
            StringBuilder arguments = new StringBuilder();
            // The Arguments value is an empty string, since this getter has no parameters.
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var startedAt = Stopwatch.StartNew();
            try
            {
                var __returnValue = __item0.SupportedType;
                startedAt.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __returnValue, startedAt.ElapsedMilliseconds);
                return __returnValue;
            }
            catch (global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
    }

    public ConstantList<global::Galmeria.ModelsRepository.DataProvider.ComparisonOperator> SupportedOperators
    {
        get
        {
            const string methodName = "Galmeria.ValueObjectsComparison.Comparators.LuminousFluxComparator.get_SupportedOperators";
            StringBuilder arguments = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var startedAt = Stopwatch.StartNew();
            try
            {
                // The list comes from the inner comparator on every read; this wrapper does not
                // store it.
                var __returnValue = __item0.SupportedOperators;
                startedAt.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __returnValue, startedAt.ElapsedMilliseconds);
                return __returnValue;
            }
            catch (global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
    }

    /// <summary>
    /// Target of every forwarded call; fixed for the wrapper's lifetime.
    /// </summary>
    private readonly global::Galmeria.ValueObjectsComparison.IValueObjectComparator __item0;
    private readonly global::Galmeria.Common.Logging.ILogger _logger;
}

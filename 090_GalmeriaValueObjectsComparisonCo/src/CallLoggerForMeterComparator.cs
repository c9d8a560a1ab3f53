/*
 * Forwards every member of the value-object comparator interface to a wrapped instance and logs
 * around each call. The flow is the same in all three members: a debug entry with the arguments, a
 * timed call to the wrapped comparator, and a debug entry with the result and milliseconds. If the
 * wrapped call throws, a warning is written and the exception is rethrown unchanged. Both the
 * wrapped comparator and the logger come from the constructor and live in read-only fields.
 */
using System.Diagnostics;
using System.Text;
using Galmeria.Interceptors;
using Galmeria.Collections.WriteProtected.Constant.List;
using Galmeria.Common.Logging;

namespace Galmeria.ValueObjectsComparison.Comparators;

/// <summary>
/// DebuggerStepThrough makes the debugger skip these members while stepping, so a step-into lands
/// in the wrapped comparator.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
[Galmeria.Interceptors.InterceptorProxyClassAttribute]
internal sealed class CallLoggerForMeterComparator : global::Galmeria.ValueObjectsComparison.IValueObjectComparator
{
    /// <summary>
    /// Called with the comparator to wrap and the logger that receives all entries.
    /// </summary>
    internal CallLoggerForMeterComparator(global::Galmeria.ValueObjectsComparison.IValueObjectComparator __value, global::Galmeria.Common.Logging.ILogger logger)
    {
        // The guard checks run first, so neither field is assigned until both arguments have been
        // checked.
        global::Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        global::Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        __item0 = __value;
    }

    public bool IsConditionTrue(global::Galmeria.ModelsRepository.DataProvider.ComparisonOperator comparisonOperator, object leftOperand, object rightOperand)
    {
        // Every entry this method logs carries this constant, not the wrapper's type name.
        const string methodName = "Galmeria.ValueObjectsComparison.Comparators.MeterComparator.IsConditionTrue";
        StringBuilder arguments = new StringBuilder();
        // Each of the three appended pieces ends with a space. The resulting text always ends in
        // one trailing space.
        arguments.Append($"Galmeria.ModelsRepository.DataProvider.ComparisonOperator comparisonOperator = {comparisonOperator} ");
        arguments.Append($"object leftOperand = {leftOperand} ");
        arguments.Append($"object rightOperand = {rightOperand} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        // Timing begins after the entry log and ends before the result log, so only the forwarded
        // call is measured.
        var startedAt = Stopwatch.StartNew();
        try
        {
            var __returnValue = __item0.IsConditionTrue(comparisonOperator, leftOperand, rightOperand);
            startedAt.Stop();
            // If the wrapped call takes 12.9 ms, ElapsedMilliseconds truncates it and the entry
            // reads 12.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __returnValue, startedAt.ElapsedMilliseconds);
            return __returnValue;
        }
        catch (global::System.Exception ex)
        {
            // The failure path does not stop or read the stopwatch. The bare throw rethrows the
            // caught exception itself, stack trace included.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }

    public System.Type SupportedType
    {
        get
        {
            const string methodName = "Galmeria.ValueObjectsComparison.Comparators.MeterComparator.get_SupportedType";
            StringBuilder arguments = new StringBuilder();
            // The getter has nothing to describe, so the Arguments slot gets an empty string.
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
            const string methodName = "Galmeria.ValueObjectsComparison.Comparators.MeterComparator.get_SupportedOperators";
            StringBuilder arguments = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var startedAt = Stopwatch.StartNew();
            try
            {
                // The operator list is read from the wrapped comparator each time, never cached
                // here.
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
    /// Assigned once in the constructor and read by every forwarded member.
    /// </summary>
    private readonly global::Galmeria.ValueObjectsComparison.IValueObjectComparator __item0;
    private readonly global::Galmeria.Common.Logging.ILogger _logger;
}

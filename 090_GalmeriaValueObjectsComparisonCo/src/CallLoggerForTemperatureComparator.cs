/*
 * Sits in front of an IValueObjectComparator, passing each call on while writing what happened to
 * the log. IsConditionTrue, SupportedType and SupportedOperators each log a debug entry on entry,
 * time the forwarded call with a stopwatch, and log the returned value with elapsed whole
 * milliseconds. If the inner call throws, each logs a warning and rethrows. The inner comparator
 * and logger come from the constructor and are the only state, read by all three members.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Text;
using Galmeria.Interceptors;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.Collections.WriteProtected.Constant.List;
using Guard;
using Galmeria.Common.Logging;

namespace Galmeria.ValueObjectsComparison.Comparators;

/// <summary>
/// DebuggerStepThrough causes the debugger to step over these bodies rather than into them.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForTemperatureComparator : IValueObjectComparator
{
    /// <summary>
    /// The comparator this wrapper forwards to; it decides every result.
    /// </summary>
    private readonly IValueObjectComparator _value;
    private readonly ILogger _logger;

    internal CallLoggerForTemperatureComparator(IValueObjectComparator value, ILogger logger)
    {
        // Null checks run ahead of both assignments.
        ThrowIf.Argument.IsNull(value, nameof(value));
        ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        _value = value;
    }

    public bool IsConditionTrue(ComparisonOperator comparisonOperator, object leftOperand, object rightOperand)
    {
        // A constant, so the entry names this call even if _value is an unrelated comparator.
        string methodName = @"Galmeria.ValueObjectsComparison.Comparators.TemperatureComparator.IsConditionTrue";

        // Formatted before logging regardless of level, calling each operand's ToString every
        // time. Null operands show as empty text, and every segment ends in a space: left 21 and
        // right -3 give "object leftOperand = 21 object rightOperand = -3 ". An exception thrown
        // while formatting is outside the try and is not logged as a warning.
        StringBuilder stringBuilder = new StringBuilder();
        stringBuilder.Append($@"Galmeria.ModelsRepository.DataProvider.ComparisonOperator {nameof(comparisonOperator)} = {comparisonOperator} ");
        stringBuilder.Append($@"object {nameof(leftOperand)} = {leftOperand} ");
        stringBuilder.Append($@"object {nameof(rightOperand)} = {rightOperand} ");

        _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());

        // Timing begins after the entry log and covers only the inner call. Milliseconds are
        // truncated, so 4.99 ms reports as 4.
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            bool returnValue = _value.IsConditionTrue(comparisonOperator, leftOperand, rightOperand);
            // Stopped first so writing the result log does not inflate the measured time.
            stopwatch.Stop();

            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);

            return returnValue;
        }
        catch (Exception exception)
        {
            // The failure entry has no duration; throw; rethrows the caught exception with its
            // stack trace unchanged.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    public Type SupportedType
    {
        get
        {
            string methodName = @"Galmeria.ValueObjectsComparison.Comparators.TemperatureComparator.get_SupportedType";

            // Getters have no parameters, so the logged Arguments text is empty.
            StringBuilder stringBuilder = new StringBuilder();

            _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());

            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                Type returnValue = _value.SupportedType;
                stopwatch.Stop();

                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);

                return returnValue;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }

    public ConstantList<ComparisonOperator> SupportedOperators
    {
        get
        {
            string methodName = @"Galmeria.ValueObjectsComparison.Comparators.TemperatureComparator.get_SupportedOperators";

            StringBuilder stringBuilder = new StringBuilder();

            _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());

            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                ConstantList<ComparisonOperator> returnValue = _value.SupportedOperators;
                stopwatch.Stop();

                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);

                return returnValue;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }
}

/*
 * Decorates an IValueObjectComparator so that each use of it is logged and timed while the result
 * stays untouched. For each of IsConditionTrue, SupportedType and SupportedOperators, it writes a
 * debug entry naming the call, times the forwarded call, then logs the returned value with whole
 * elapsed milliseconds. On an exception it writes a warning and rethrows. The wrapped comparator
 * and logger are fixed at construction and read by every member; nothing else is kept between
 * calls.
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
/// DebuggerStepThrough has the debugger step over these bodies instead of pausing in them.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForSpeedPressurePairCollectionComparator : IValueObjectComparator
{
    /// <summary>
    /// Inner comparator that receives every call unchanged; its return values are handed back as
    /// they are.
    /// </summary>
    private readonly IValueObjectComparator _value;
    private readonly ILogger _logger;

    internal CallLoggerForSpeedPressurePairCollectionComparator(IValueObjectComparator value, ILogger logger)
    {
        // Null checks run first, so neither field is set if a check fails.
        ThrowIf.Argument.IsNull(value, nameof(value));
        ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        _value = value;
    }

    public bool IsConditionTrue(ComparisonOperator comparisonOperator, object leftOperand, object rightOperand)
    {
        // Constant text rather than a name taken from _value, so every entry from this wrapper
        // carries it regardless of the inner implementation.
        string methodName = @"Galmeria.ValueObjectsComparison.Comparators.SpeedPressurePairCollectionComparator.IsConditionTrue";

        // The three segments are concatenated before logging and regardless of level, invoking
        // each operand's ToString. Each segment ends with a space, and null operands print as
        // nothing after "= ". An exception during this formatting is thrown before the try block,
        // so no warning is logged for it.
        StringBuilder stringBuilder = new StringBuilder();
        stringBuilder.Append($@"Galmeria.ModelsRepository.DataProvider.ComparisonOperator {nameof(comparisonOperator)} = {comparisonOperator} ");
        stringBuilder.Append($@"object {nameof(leftOperand)} = {leftOperand} ");
        stringBuilder.Append($@"object {nameof(rightOperand)} = {rightOperand} ");

        _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());

        // The clock starts after the entry log and covers only the forwarded call. Whole
        // milliseconds are reported, so e.g. 2.9 ms shows as 2.
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            bool returnValue = _value.IsConditionTrue(comparisonOperator, leftOperand, rightOperand);
            // Stopping here keeps the cost of the result log out of the measured time.
            stopwatch.Stop();

            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);

            return returnValue;
        }
        catch (Exception exception)
        {
            // No timing is logged on failure; throw; keeps the original exception and stack trace
            // for the caller.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    public Type SupportedType
    {
        get
        {
            string methodName = @"Galmeria.ValueObjectsComparison.Comparators.SpeedPressurePairCollectionComparator.get_SupportedType";

            // Left empty because the property takes no arguments, so Arguments logs as an empty
            // string.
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
            string methodName = @"Galmeria.ValueObjectsComparison.Comparators.SpeedPressurePairCollectionComparator.get_SupportedOperators";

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

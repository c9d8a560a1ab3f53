/*
 * Wraps another IValueObjectComparator and passes every member through to it, with logging around
 * each call. Before each call it writes a debug entry, after it a debug entry with the result and
 * elapsed milliseconds, and if the call throws, a warning entry. IsConditionTrue, SupportedType
 * and SupportedOperators all follow the same order: log entry, start timer, delegate, stop timer,
 * log result, return. The only shared state is the two read-only fields set in the constructor, so
 * results and exceptions reach the caller as the wrapped comparator produced them.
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
/// DebuggerStepThrough makes the debugger step over these member bodies rather than stop inside
/// them.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForSpeedComparator : IValueObjectComparator
{
    /// <summary>
    /// Comparator every member forwards to; this class adds logging and never alters its results.
    /// </summary>
    private readonly IValueObjectComparator _value;
    private readonly ILogger _logger;

    internal CallLoggerForSpeedComparator(IValueObjectComparator value, ILogger logger)
    {
        // Both arguments are checked before either field is assigned.
        ThrowIf.Argument.IsNull(value, nameof(value));
        ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        _value = value;
    }

    public bool IsConditionTrue(ComparisonOperator comparisonOperator, object leftOperand, object rightOperand)
    {
        // The logged name is a fixed string, not read from _value, so entries show this name
        // whichever comparator was passed in.
        string methodName = @"Galmeria.ValueObjectsComparison.Comparators.SpeedComparator.IsConditionTrue";

        // The argument text is built before the log call whatever the log level, so each operand's
        // ToString runs on every call. A null operand interpolates as empty text, e.g. leftOperand
        // 12 and rightOperand null give "object leftOperand = 12 object rightOperand =  ". A
        // formatting exception here occurs outside the try and gets no warning entry.
        StringBuilder stringBuilder = new StringBuilder();
        stringBuilder.Append($@"Galmeria.ModelsRepository.DataProvider.ComparisonOperator {nameof(comparisonOperator)} = {comparisonOperator} ");
        stringBuilder.Append($@"object {nameof(leftOperand)} = {leftOperand} ");
        stringBuilder.Append($@"object {nameof(rightOperand)} = {rightOperand} ");

        _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());

        // Timing starts after the entry log, so that log's cost is excluded. ElapsedMilliseconds
        // truncates to whole milliseconds, so a 0.7 ms comparison logs as 0.
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            bool returnValue = _value.IsConditionTrue(comparisonOperator, leftOperand, rightOperand);
            // Stopped before the result is logged, so the log write is not counted in the reported
            // time.
            stopwatch.Stop();

            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);

            return returnValue;
        }
        catch (Exception exception)
        {
            // The failure path reports no elapsed time; the bare throw rethrows the same exception
            // with its stack trace kept.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    public Type SupportedType
    {
        get
        {
            string methodName = @"Galmeria.ValueObjectsComparison.Comparators.SpeedComparator.get_SupportedType";

            // The getter has no arguments, so the logged Arguments value is always an empty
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
            string methodName = @"Galmeria.ValueObjectsComparison.Comparators.SpeedComparator.get_SupportedOperators";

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

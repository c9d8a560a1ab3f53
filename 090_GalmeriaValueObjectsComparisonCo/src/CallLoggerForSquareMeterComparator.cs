/*
 * Forwards every IValueObjectComparator member to an inner comparator and records each call in the
 * log. The sequence for each member is the same: a debug line announcing the call, a stopwatch
 * around the forwarded call, and a debug line with the returned value and elapsed whole
 * milliseconds. If the call throws, a warning line is written and the exception is rethrown. The
 * constructor supplies the inner comparator and logger, which all three members read and never
 * replace.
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
/// DebuggerStepThrough tells the debugger to step over these members' bodies.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForSquareMeterComparator : IValueObjectComparator
{
    /// <summary>
    /// Receives every call; this wrapper returns its results without change.
    /// </summary>
    private readonly IValueObjectComparator _value;
    private readonly ILogger _logger;

    internal CallLoggerForSquareMeterComparator(IValueObjectComparator value, ILogger logger)
    {
        // Both checks precede assignment, so a rejected argument leaves the fields unset.
        ThrowIf.Argument.IsNull(value, nameof(value));
        ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        _value = value;
    }

    public bool IsConditionTrue(ComparisonOperator comparisonOperator, object leftOperand, object rightOperand)
    {
        // Hard-coded, so log entries show this name even when _value is some other comparator.
        string methodName = @"Galmeria.ValueObjectsComparison.Comparators.SquareMeterComparator.IsConditionTrue";

        // Built on every call before the log level is considered, so operand ToString calls always
        // happen. For operator X, left 40 and right 25, the text is the operator segment, then
        // "object leftOperand = 40 object rightOperand = 25 ". A null prints as empty. Any
        // exception from formatting falls outside the try and is not logged as a warning.
        StringBuilder stringBuilder = new StringBuilder();
        stringBuilder.Append($@"Galmeria.ModelsRepository.DataProvider.ComparisonOperator {nameof(comparisonOperator)} = {comparisonOperator} ");
        stringBuilder.Append($@"object {nameof(leftOperand)} = {leftOperand} ");
        stringBuilder.Append($@"object {nameof(rightOperand)} = {rightOperand} ");

        _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());

        // Started after the entry log so only the forwarded call is timed. ElapsedMilliseconds
        // drops the fraction: 1.5 ms reports as 1.
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            bool returnValue = _value.IsConditionTrue(comparisonOperator, leftOperand, rightOperand);
            // Stop before logging, or the result log's own time would be counted.
            stopwatch.Stop();

            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);

            return returnValue;
        }
        catch (Exception exception)
        {
            // The warning carries the exception but no elapsed time; throw; rethrows it with its
            // stack trace intact.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    public Type SupportedType
    {
        get
        {
            string methodName = @"Galmeria.ValueObjectsComparison.Comparators.SquareMeterComparator.get_SupportedType";

            // No arguments exist for a getter, so the Arguments placeholder receives an empty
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
            string methodName = @"Galmeria.ValueObjectsComparison.Comparators.SquareMeterComparator.get_SupportedOperators";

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

/*
 * Puts logging and timing around an inner IValueObjectComparator without changing what it returns
 * or throws. Every member first writes a debug entry with the call name and, for IsConditionTrue,
 * the three argument values. It then times the forwarded call and logs the result with its elapsed
 * whole milliseconds. When the call throws, the exception is logged as a warning and rethrown. The
 * two read-only fields set by the constructor are the only state, shared by all three members.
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
/// DebuggerStepThrough makes the debugger pass over these bodies when stepping.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForStringComparator : IValueObjectComparator
{
    /// <summary>
    /// Target of every forwarded call; results and exceptions from it pass straight through.
    /// </summary>
    private readonly IValueObjectComparator _value;
    private readonly ILogger _logger;

    internal CallLoggerForStringComparator(IValueObjectComparator value, ILogger logger)
    {
        // Arguments are checked before assignment, so no field is set when a check fails.
        ThrowIf.Argument.IsNull(value, nameof(value));
        ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        _value = value;
    }

    public bool IsConditionTrue(ComparisonOperator comparisonOperator, object leftOperand, object rightOperand)
    {
        // Fixed text, not derived from _value, so the logged name stays the same whatever
        // comparator is wrapped.
        string methodName = @"Galmeria.ValueObjectsComparison.Comparators.StringComparator.IsConditionTrue";

        // Assembled before the log call and at every level, so both operands' ToString run each
        // time. A null operand leaves nothing after "= "; for left "abc" and right "" the text
        // ends "object leftOperand = abc object rightOperand =  ". A formatting exception escapes
        // before the try and gets no warning entry.
        StringBuilder stringBuilder = new StringBuilder();
        stringBuilder.Append($@"Galmeria.ModelsRepository.DataProvider.ComparisonOperator {nameof(comparisonOperator)} = {comparisonOperator} ");
        stringBuilder.Append($@"object {nameof(leftOperand)} = {leftOperand} ");
        stringBuilder.Append($@"object {nameof(rightOperand)} = {rightOperand} ");

        _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());

        // Starts after the entry log so that log is not timed. Truncation to whole milliseconds
        // means 0.3 ms logs as 0.
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            bool returnValue = _value.IsConditionTrue(comparisonOperator, leftOperand, rightOperand);
            // Stopping before the result log keeps its cost out of the reported figure.
            stopwatch.Stop();

            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);

            return returnValue;
        }
        catch (Exception exception)
        {
            // On failure only the exception is logged, not the time; throw; rethrows it with the
            // original stack trace.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    public Type SupportedType
    {
        get
        {
            string methodName = @"Galmeria.ValueObjectsComparison.Comparators.StringComparator.get_SupportedType";

            // Empty because the getter takes nothing, so Arguments logs as an empty string.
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
            string methodName = @"Galmeria.ValueObjectsComparison.Comparators.StringComparator.get_SupportedOperators";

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

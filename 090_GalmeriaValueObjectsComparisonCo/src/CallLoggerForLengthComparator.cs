/*
 * Wraps another value-object comparator and forwards every member to it unchanged. Each call gets
 * a debug entry before it, and another after it with the result and the elapsed milliseconds. A
 * failure is logged as a warning and then rethrown, so callers see the same results and exceptions
 * as from the comparator itself. The inner comparator and the logger are fixed at construction and
 * never replaced.
 */
using System.Diagnostics;
using System.Text;
using Galmeria.Interceptors;
using Galmeria.Collections.WriteProtected.Constant.List;
using Galmeria.Common.Logging;

namespace Galmeria.ValueObjectsComparison.Comparators;

/// <summary>
/// The debugger steps over this wrapper's members, so stepping into a call goes straight to the
/// wrapped comparator's code.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
[Galmeria.Interceptors.InterceptorProxyClassAttribute]
internal sealed class CallLoggerForLengthComparator : global::Galmeria.ValueObjectsComparison.IValueObjectComparator
{
    internal CallLoggerForLengthComparator(global::Galmeria.ValueObjectsComparison.IValueObjectComparator __value, global::Galmeria.Common.Logging.ILogger logger)
    {
        // Both guard calls run before either field is assigned. The members below do not check
        // these fields for null again.
        global::Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        global::Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        __item0 = __value;
    }

    public bool IsConditionTrue(global::Galmeria.ModelsRepository.DataProvider.ComparisonOperator comparisonOperator, object leftOperand, object rightOperand)
    {
        // Log entries carry this fixed name rather than the wrapper's own type name.
        const string methodName = "Galmeria.ValueObjectsComparison.Comparators.LengthComparator.IsConditionTrue";
        // The argument text is built on every call, before the logger decides anything. Each piece
        // ends with a space, so the finished text has a trailing space.
        StringBuilder arguments = new StringBuilder();
        arguments.Append($"Galmeria.ModelsRepository.DataProvider.ComparisonOperator comparisonOperator = {comparisonOperator} ");
        // A null operand interpolates as empty text, so it shows as "leftOperand = " with nothing
        // after it.
        arguments.Append($"object leftOperand = {leftOperand} ");
        arguments.Append($"object rightOperand = {rightOperand} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var startedAt = Stopwatch.StartNew();
        try
        {
            var __returnValue = __item0.IsConditionTrue(comparisonOperator, leftOperand, rightOperand);
            startedAt.Stop();
            // ElapsedMilliseconds counts whole milliseconds and truncates: a call taking 0.8 ms
            // logs 0, and one taking 2.3 ms logs 2.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __returnValue, startedAt.ElapsedMilliseconds);
            return __returnValue;
        }
        catch (global::System.Exception ex)
        {
            // The failure path never stops or reports the stopwatch, so it logs no elapsed time.
            // The bare throw rethrows the original exception with its stack trace intact.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }

    public System.Type SupportedType
    {
        get
        {
            const string methodName = "Galmeria.ValueObjectsComparison.Comparators.LengthComparator.get_SupportedType";
            StringBuilder arguments = new StringBuilder();
            // A getter has no parameters, so the Arguments slot receives an empty string.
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
            const string methodName = "Galmeria.ValueObjectsComparison.Comparators.LengthComparator.get_SupportedOperators";
            StringBuilder arguments = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var startedAt = Stopwatch.StartNew();
            try
            {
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
    /// This is the comparator that every member forwards to; it is set once, in the constructor.
    /// </summary>
    private readonly global::Galmeria.ValueObjectsComparison.IValueObjectComparator __item0;
    private readonly global::Galmeria.Common.Logging.ILogger _logger;
}

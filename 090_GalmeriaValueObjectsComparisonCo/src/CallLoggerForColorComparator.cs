/*
 * Wraps another IValueObjectComparator and forwards each of its three members to it, writing a
 * Debug entry before the call and a Debug entry with the result and elapsed milliseconds after it.
 * If the wrapped member throws, a Warning carrying the exception is written and the same exception
 * is rethrown, so callers see the wrapped behaviour unchanged. The wrapped instance and the logger
 * are set once in the constructor and read by every member.
 */
using Galmeria.Interceptors;
using Galmeria.ModelsRepository.DataProvider;

using Galmeria.Collections.WriteProtected.Constant.List;
using Guard;
using Galmeria.Common.Logging;

using System;
using System.Diagnostics;
using System.Text;

namespace Galmeria.ValueObjectsComparison.Comparators
{
    /// <summary>
    /// DebuggerStepThrough makes the debugger step over these bodies, so stepping into a member
    /// lands in the wrapped comparator's code.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForColorComparator : IValueObjectComparator
    {
        /// <summary>
        /// Every result this class returns comes from this instance.
        /// </summary>
        private readonly IValueObjectComparator __item0;
        private readonly ILogger _logger;
        internal CallLoggerForColorComparator(IValueObjectComparator __value, ILogger logger)
        {
            // Both guards run before either field is assigned.
            ThrowIf.Argument.IsNull(__value, nameof(__value));
            ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = __value;
        }
        public bool IsConditionTrue(ComparisonOperator comparisonOperator, object leftOperand, object rightOperand)
        {
            // The logged name says ColorComparator whatever instance __item0 actually holds, so
            // entries read as calls on that type rather than on this wrapper.
            string methodName = "Galmeria.ValueObjectsComparison.Comparators.ColorComparator.IsConditionTrue";
            var builder = new StringBuilder();
            builder.Append($"Galmeria.ModelsRepository.DataProvider.ComparisonOperator comparisonOperator = {comparisonOperator} ");
            // Interpolation renders a null operand as an empty string: a null left operand with a
            // right operand of 5 gives "object leftOperand =  object rightOperand = 5 ".
            builder.Append($"object leftOperand = {leftOperand} ");
            builder.Append($"object rightOperand = {rightOperand} ");
            // The argument text is built before this call, whatever level the logger is filtering
            // at.
            _logger.Debug("{MethodName} is called {Arguments}", methodName, builder.ToString());
            // Timing starts after the entry log, so only the delegated call is measured.
            var stopwatch = Stopwatch.StartNew();
            try
            {
                var result = __item0.IsConditionTrue(comparisonOperator, leftOperand, rightOperand);
                stopwatch.Stop();
                // ElapsedMilliseconds is a whole number, so a call taking 0.8 ms is logged as 0.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception exception)
            {
                // On failure no elapsed time is logged; the stopwatch is simply abandoned.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                // A bare throw keeps the original stack trace for the caller.
                throw;
            }
        }
        public Type SupportedType
        {
            get
            {
                string methodName = "Galmeria.ValueObjectsComparison.Comparators.ColorComparator.get_SupportedType";
                var builder = new StringBuilder();
                // Getters take no arguments, so the empty builder makes the Arguments value an
                // empty string.
                _logger.Debug("{MethodName} is called {Arguments}", methodName, builder.ToString());
                var stopwatch = Stopwatch.StartNew();
                try
                {
                    // The Type is read from the wrapped comparator on every access, not cached
                    // here.
                    var result = __item0.SupportedType;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                    return result;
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
                string methodName = "Galmeria.ValueObjectsComparison.Comparators.ColorComparator.get_SupportedOperators";
                var builder = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", methodName, builder.ToString());
                var stopwatch = Stopwatch.StartNew();
                try
                {
                    // The list reference obtained from the wrapped comparator is returned as is.
                    var result = __item0.SupportedOperators;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                    return result;
                }
                catch (Exception exception)
                {
                    // Exceptions from the wrapped getter are logged and rethrown unchanged.
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }
            }
        }
    }
}

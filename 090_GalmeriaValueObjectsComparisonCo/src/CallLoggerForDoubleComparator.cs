/*
 * Traces calls to a wrapped IValueObjectComparator: every member logs its arguments at Debug,
 * times the wrapped member with a stopwatch and logs the returned value with whole elapsed
 * milliseconds at Debug. If the wrapped member throws, a Warning with the exception is written and
 * the exception is rethrown with its stack trace intact. The constructor fixes both the wrapped
 * comparator and the logger for the instance's lifetime.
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
    /// DebuggerStepThrough makes the debugger skip this wrapper when stepping into a member.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForDoubleComparator : IValueObjectComparator
    {
        /// <summary>
        /// Every member forwards here; all values returned come from this instance.
        /// </summary>
        private readonly IValueObjectComparator __item0;
        private readonly ILogger _logger;
        internal CallLoggerForDoubleComparator(IValueObjectComparator __value, ILogger logger)
        {
            // Null checks on both arguments precede both assignments.
            ThrowIf.Argument.IsNull(__value, nameof(__value));
            ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = __value;
        }
        public bool IsConditionTrue(ComparisonOperator comparisonOperator, object leftOperand, object rightOperand)
        {
            // The entries name DoubleComparator, not this wrapper, whatever instance was supplied.
            string methodName = "Galmeria.ValueObjectsComparison.Comparators.DoubleComparator.IsConditionTrue";
            var builder = new StringBuilder();
            builder.Append($"Galmeria.ModelsRepository.DataProvider.ComparisonOperator comparisonOperator = {comparisonOperator} ");
            // A null operand interpolates to empty text: null left and 1.5 right log "object
            // leftOperand =  object rightOperand = 1.5 ".
            builder.Append($"object leftOperand = {leftOperand} ");
            builder.Append($"object rightOperand = {rightOperand} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, builder.ToString());
            // Timing starts only after the entry log is written.
            var stopwatch = Stopwatch.StartNew();
            try
            {
                var result = __item0.IsConditionTrue(comparisonOperator, leftOperand, rightOperand);
                stopwatch.Stop();
                // ElapsedMilliseconds truncates to whole milliseconds, so 0.9 ms appears as 0.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception exception)
            {
                // The failure path logs the exception alone, with no elapsed time.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                // A bare throw keeps the original stack trace.
                throw;
            }
        }
        public Type SupportedType
        {
            get
            {
                string methodName = "Galmeria.ValueObjectsComparison.Comparators.DoubleComparator.get_SupportedType";
                var builder = new StringBuilder();
                // The getter has no arguments, so an empty string is logged for them.
                _logger.Debug("{MethodName} is called {Arguments}", methodName, builder.ToString());
                var stopwatch = Stopwatch.StartNew();
                try
                {
                    // Taken from the wrapped comparator on each access rather than cached.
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
                string methodName = "Galmeria.ValueObjectsComparison.Comparators.DoubleComparator.get_SupportedOperators";
                var builder = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", methodName, builder.ToString());
                var stopwatch = Stopwatch.StartNew();
                try
                {
                    // Handed back as the same reference received from the wrapped comparator.
                    var result = __item0.SupportedOperators;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                    return result;
                }
                catch (Exception exception)
                {
                    // Logged as a Warning and rethrown unchanged.
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }
            }
        }
    }
}

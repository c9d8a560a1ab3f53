/*
 * Forwards every IValueObjectComparator member to a wrapped comparator and traces each call
 * through the injected logger. A call first logs its arguments at Debug, then starts a stopwatch,
 * invokes the wrapped member and logs the return value with whole elapsed milliseconds. A throwing
 * call is logged as a Warning and the exception propagates with its stack trace intact. Both
 * collaborators are fixed at construction.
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
    /// With DebuggerStepThrough the debugger skips over this wrapper's code when stepping.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForCurrentComparator : IValueObjectComparator
    {
        /// <summary>
        /// The only source of results; this class computes nothing itself.
        /// </summary>
        private readonly IValueObjectComparator __item0;
        private readonly ILogger _logger;
        internal CallLoggerForCurrentComparator(IValueObjectComparator __value, ILogger logger)
        {
            // The guards check both arguments before any field is written.
            ThrowIf.Argument.IsNull(__value, nameof(__value));
            ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = __value;
        }
        public bool IsConditionTrue(ComparisonOperator comparisonOperator, object leftOperand, object rightOperand)
        {
            // Fixed text naming CurrentComparator, used in all three log entries of this call
            // regardless of the type held in __item0.
            string methodName = "Galmeria.ValueObjectsComparison.Comparators.CurrentComparator.IsConditionTrue";
            var builder = new StringBuilder();
            builder.Append($"Galmeria.ModelsRepository.DataProvider.ComparisonOperator comparisonOperator = {comparisonOperator} ");
            // A null operand interpolates as nothing, leaving "object leftOperand =  " with two
            // spaces.
            builder.Append($"object leftOperand = {leftOperand} ");
            builder.Append($"object rightOperand = {rightOperand} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, builder.ToString());
            // Started after the entry log so the timing covers only the wrapped call.
            var stopwatch = Stopwatch.StartNew();
            try
            {
                var result = __item0.IsConditionTrue(comparisonOperator, leftOperand, rightOperand);
                stopwatch.Stop();
                // The whole-millisecond figure truncates, so anything under 1 ms is reported as 0.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception exception)
            {
                // The failure path logs no elapsed time and leaves the stopwatch running.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                // A bare throw rethrows the same exception object with its stack trace.
                throw;
            }
        }
        public Type SupportedType
        {
            get
            {
                string methodName = "Galmeria.ValueObjectsComparison.Comparators.CurrentComparator.get_SupportedType";
                var builder = new StringBuilder();
                // No arguments exist for a getter, so an empty string is logged as the Arguments
                // value.
                _logger.Debug("{MethodName} is called {Arguments}", methodName, builder.ToString());
                var stopwatch = Stopwatch.StartNew();
                try
                {
                    // Fetched from the wrapped comparator on each access; nothing is cached in
                    // this class.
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
                string methodName = "Galmeria.ValueObjectsComparison.Comparators.CurrentComparator.get_SupportedOperators";
                var builder = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", methodName, builder.ToString());
                var stopwatch = Stopwatch.StartNew();
                try
                {
                    // Returned as the same reference the wrapped comparator gave.
                    var result = __item0.SupportedOperators;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                    return result;
                }
                catch (Exception exception)
                {
                    // Logged as a Warning, then rethrown unchanged.
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }
            }
        }
    }
}

/*
 * Passes every IValueObjectComparator call through to a wrapped comparator while logging it. Each
 * member writes a Debug entry with its arguments, times the wrapped call with a stopwatch and
 * writes a second Debug entry with the result and elapsed whole milliseconds. When the wrapped
 * member throws, the exception is logged as a Warning and rethrown unchanged. The logger and the
 * wrapped comparator are assigned once and shared by all members.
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
    /// DebuggerStepThrough lets the debugger step over this wrapper straight into the wrapped
    /// comparator.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForCustomEnumCollectionComparator : IValueObjectComparator
    {
        /// <summary>
        /// All three members delegate here; the wrapper adds only logging and timing.
        /// </summary>
        private readonly IValueObjectComparator __item0;
        private readonly ILogger _logger;
        internal CallLoggerForCustomEnumCollectionComparator(IValueObjectComparator __value, ILogger logger)
        {
            // Null checks on both arguments come before either assignment.
            ThrowIf.Argument.IsNull(__value, nameof(__value));
            ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = __value;
        }
        public bool IsConditionTrue(ComparisonOperator comparisonOperator, object leftOperand, object rightOperand)
        {
            // The entries name CustomEnumCollectionComparator, not this wrapper, whatever
            // comparator was passed in.
            string methodName = "Galmeria.ValueObjectsComparison.Comparators.CustomEnumCollectionComparator.IsConditionTrue";
            var builder = new StringBuilder();
            builder.Append($"Galmeria.ModelsRepository.DataProvider.ComparisonOperator comparisonOperator = {comparisonOperator} ");
            // String interpolation turns a null operand into empty text, so null on both sides
            // logs "object leftOperand =  object rightOperand =  ".
            builder.Append($"object leftOperand = {leftOperand} ");
            builder.Append($"object rightOperand = {rightOperand} ");
            // The argument string is already built by the time this call runs, whether or not
            // Debug output is enabled.
            _logger.Debug("{MethodName} is called {Arguments}", methodName, builder.ToString());
            // Timing begins after the entry log so logging cost is not counted.
            var stopwatch = Stopwatch.StartNew();
            try
            {
                var result = __item0.IsConditionTrue(comparisonOperator, leftOperand, rightOperand);
                stopwatch.Stop();
                // Elapsed time is logged in whole milliseconds; 1.9 ms appears as 1.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception exception)
            {
                // Nothing about elapsed time is logged when the call fails.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                // A bare throw preserves the exception's original stack trace.
                throw;
            }
        }
        public Type SupportedType
        {
            get
            {
                string methodName = "Galmeria.ValueObjectsComparison.Comparators.CustomEnumCollectionComparator.get_SupportedType";
                var builder = new StringBuilder();
                // For a getter the builder stays empty, so Arguments logs as an empty string.
                _logger.Debug("{MethodName} is called {Arguments}", methodName, builder.ToString());
                var stopwatch = Stopwatch.StartNew();
                try
                {
                    // Read from the wrapped comparator each time; this class stores no copy.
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
                string methodName = "Galmeria.ValueObjectsComparison.Comparators.CustomEnumCollectionComparator.get_SupportedOperators";
                var builder = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", methodName, builder.ToString());
                var stopwatch = Stopwatch.StartNew();
                try
                {
                    // The list obtained from the wrapped comparator is returned as the same
                    // reference.
                    var result = __item0.SupportedOperators;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                    return result;
                }
                catch (Exception exception)
                {
                    // Failures are logged as Warnings and then propagate unchanged.
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }
            }
        }
    }
}

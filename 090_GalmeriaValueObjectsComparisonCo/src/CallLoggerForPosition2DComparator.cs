/*
 * Wraps another IValueObjectComparator, passing each call through unchanged and recording it in
 * the log. All three public members delegate through LogCall, which writes a debug entry naming
 * the member and its arguments, times the inner call, then writes a second entry with the result
 * and the whole milliseconds taken. If the inner call throws, a warning is written instead of the
 * result entry, and the exception is rethrown.
 */
using System;
using System.Diagnostics;
using Galmeria.Interceptors;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.Collections.WriteProtected.Constant.List;
using Galmeria.Common.Logging;

namespace Galmeria.ValueObjectsComparison.Comparators
{
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForPosition2DComparator : IValueObjectComparator
    {
        /// <summary>
        /// Set as a constant rather than taken from the wrapped instance, so it names that target
        /// in the log whichever comparator is actually passed in.
        /// </summary>
        private const string TargetName = "Galmeria.ValueObjectsComparison.Comparators.Position2DComparator";

        private readonly IValueObjectComparator _comparator;
        private readonly ILogger _logger;

        internal CallLoggerForPosition2DComparator(IValueObjectComparator comparator, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull<IValueObjectComparator>(comparator, nameof(comparator));
            Guard.ThrowIf.Argument.IsNull<ILogger>(logger, nameof(logger));
            _logger = logger;
            _comparator = comparator;
        }

        public bool IsConditionTrue(ComparisonOperator comparisonOperator, object leftOperand, object rightOperand)
        {
            // Each piece ends with a space, so the parts run together on one line. For example,
            // comparisonOperator = X then leftOperand = 3 produces "… comparisonOperator = X
            // object leftOperand = 3 …".
            string arguments =
                $"Galmeria.ModelsRepository.DataProvider.ComparisonOperator comparisonOperator = {comparisonOperator} " +
                $"object leftOperand = {leftOperand} " +
                $"object rightOperand = {rightOperand} ";
            return LogCall(TargetName + ".IsConditionTrue", arguments,
                () => _comparator.IsConditionTrue(comparisonOperator, leftOperand, rightOperand));
        }

        public Type SupportedType =>
            LogCall(TargetName + ".get_SupportedType", string.Empty, () => _comparator.SupportedType);

        /// <summary>
        /// Goes through LogCall on every read, so the logged entry shows the list object's own
        /// formatting of itself.
        /// </summary>
        public ConstantList<ComparisonOperator> SupportedOperators =>
            LogCall(TargetName + ".get_SupportedOperators", string.Empty, () => _comparator.SupportedOperators);

        private T LogCall<T>(string methodName, string arguments, Func<T> call)
        {
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments);
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                T result = call();
                // Stopping before the result log keeps the time spent logging out of
                // ElapsedMilliseconds. The value is truncated to whole milliseconds, so 1.9 ms
                // logs as 1.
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
}

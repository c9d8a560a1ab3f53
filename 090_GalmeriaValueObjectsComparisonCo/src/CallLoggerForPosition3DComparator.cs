/*
 * Mirrors another IValueObjectComparator member for member, logging around each call without
 * altering arguments or results. The constructor stores the inner comparator and logger, and
 * nothing changes them after that. Each public member passes a lambda to LogCall, which writes a
 * debug entry, runs the lambda under a stopwatch and writes the result and elapsed whole
 * milliseconds. On failure, it logs a warning and rethrows the original exception.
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
    internal sealed class CallLoggerForPosition3DComparator : IValueObjectComparator
    {
        /// <summary>
        /// Prefix joined with ".IsConditionTrue", ".get_SupportedType" or ".get_SupportedOperators"
        /// to name each logged call.
        /// </summary>
        private const string TargetName = "Galmeria.ValueObjectsComparison.Comparators.Position3DComparator";

        private readonly IValueObjectComparator _comparator;
        private readonly ILogger _logger;

        internal CallLoggerForPosition3DComparator(IValueObjectComparator comparator, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull<IValueObjectComparator>(comparator, nameof(comparator));
            Guard.ThrowIf.Argument.IsNull<ILogger>(logger, nameof(logger));
            _logger = logger;
            _comparator = comparator;
        }

        public bool IsConditionTrue(ComparisonOperator comparisonOperator, object leftOperand, object rightOperand)
        {
            // Arguments are formatted up front. For operands 2 and 7, the text ends "object
            // leftOperand = 2 object rightOperand = 7 ".
            string arguments =
                $"Galmeria.ModelsRepository.DataProvider.ComparisonOperator comparisonOperator = {comparisonOperator} " +
                $"object leftOperand = {leftOperand} " +
                $"object rightOperand = {rightOperand} ";
            return LogCall(TargetName + ".IsConditionTrue", arguments,
                () => _comparator.IsConditionTrue(comparisonOperator, leftOperand, rightOperand));
        }

        /// <summary>
        /// The inner getter is called anew on every read, with nothing cached, and each read writes
        /// its own log entries.
        /// </summary>
        public Type SupportedType =>
            LogCall(TargetName + ".get_SupportedType", string.Empty, () => _comparator.SupportedType);

        public ConstantList<ComparisonOperator> SupportedOperators =>
            LogCall(TargetName + ".get_SupportedOperators", string.Empty, () => _comparator.SupportedOperators);

        private T LogCall<T>(string methodName, string arguments, Func<T> call)
        {
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments);
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                // When call() throws, the stopwatch is left running and the "returns" entry is
                // skipped, so control goes straight to the catch.
                T result = call();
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

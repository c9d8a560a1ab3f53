/*
 * Logs calls on another IValueObjectComparator and forwards them unchanged, keeping the inner
 * comparator and logger from the constructor as its only state. Each public member hands LogCall
 * its logged name, its formatted arguments and a lambda that calls the inner comparator. LogCall
 * times that lambda and logs the call, the result and the duration at debug level. On an exception
 * it logs a warning and rethrows, so callers see the same failure the inner comparator raised.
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
    internal sealed class CallLoggerForNullableWrapperOfStructDateTimeComparator : IValueObjectComparator
    {
        private const string TargetName = "Galmeria.ValueObjectsComparison.Comparators.NullableWrapperOfStructDateTimeComparator";

        private readonly IValueObjectComparator _comparator;
        private readonly ILogger _logger;

        internal CallLoggerForNullableWrapperOfStructDateTimeComparator(IValueObjectComparator comparator, ILogger logger)
        {
            // Both dependencies go through the null guard before either field is assigned, since
            // every member dereferences them.
            Guard.ThrowIf.Argument.IsNull<IValueObjectComparator>(comparator, nameof(comparator));
            Guard.ThrowIf.Argument.IsNull<ILogger>(logger, nameof(logger));
            _logger = logger;
            _comparator = comparator;
        }

        public bool IsConditionTrue(ComparisonOperator comparisonOperator, object leftOperand, object rightOperand)
        {
            string arguments =
                $"Galmeria.ModelsRepository.DataProvider.ComparisonOperator comparisonOperator = {comparisonOperator} " +
                $"object leftOperand = {leftOperand} " +
                $"object rightOperand = {rightOperand} ";
            return LogCall(TargetName + ".IsConditionTrue", arguments,
                () => _comparator.IsConditionTrue(comparisonOperator, leftOperand, rightOperand));
        }

        /// <summary>
        /// No value is cached, so each read of this property calls the inner getter again and
        /// writes a fresh pair of log entries. The "get_" prefix follows the runtime's naming for
        /// property getters.
        /// </summary>
        public Type SupportedType =>
            LogCall(TargetName + ".get_SupportedType", string.Empty, () => _comparator.SupportedType);

        public ConstantList<ComparisonOperator> SupportedOperators =>
            LogCall(TargetName + ".get_SupportedOperators", string.Empty, () => _comparator.SupportedOperators);

        /// <summary>
        /// Generic over the result type, so bool and both property types share one timing and
        /// logging path.
        /// </summary>
        private T LogCall<T>(string methodName, string arguments, Func<T> call)
        {
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments);
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                T result = call();
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception exception)
            {
                // The exception is passed as a log argument rather than formatted into the text,
                // and the bare throw after it keeps the original stack trace.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }
}

/*
 * Adds entry, result and timing logs to each member of another IValueObjectComparator while
 * returning the inner comparator's values unchanged. The single path for all three public members
 * is LogCall. It logs the member name and argument text at debug level, times the delegated call
 * with a stopwatch, then logs the returned value and the elapsed whole milliseconds. An exception
 * from the inner call is logged at warning level and rethrown.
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
    internal sealed class CallLoggerForPositiveScalarComparator : IValueObjectComparator
    {
        /// <summary>
        /// A constant name, not looked up from the wrapped instance, so log entries show it for
        /// whatever comparator is wrapped.
        /// </summary>
        private const string TargetName = "Galmeria.ValueObjectsComparison.Comparators.PositiveScalarComparator";

        private readonly IValueObjectComparator _comparator;
        private readonly ILogger _logger;

        internal CallLoggerForPositiveScalarComparator(IValueObjectComparator comparator, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull<IValueObjectComparator>(comparator, nameof(comparator));
            Guard.ThrowIf.Argument.IsNull<ILogger>(logger, nameof(logger));
            _logger = logger;
            _comparator = comparator;
        }

        public bool IsConditionTrue(ComparisonOperator comparisonOperator, object leftOperand, object rightOperand)
        {
            // Null operands interpolate as empty text. Comparing 0 with null therefore logs
            // "object leftOperand = 0 object rightOperand =  ".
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
        /// Reading this property logs two debug entries on every access, because it always goes
        /// through LogCall.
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
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                // Returned only after the result entry is logged, with the value passed back
                // untouched. The exception path instead ends in the bare throw below, which keeps
                // the original stack trace.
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

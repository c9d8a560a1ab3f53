/*
 * Adds logging in front of another IValueObjectComparator without changing its results.
 * IsConditionTrue builds a text of its three arguments, and the two property getters pass empty
 * text. All three then go through LogCall, which logs the call, runs the inner member under a
 * stopwatch and logs the returned value with the elapsed whole milliseconds. On an exception,
 * LogCall logs a warning and rethrows.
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
    internal sealed class CallLoggerForPascalComparator : IValueObjectComparator
    {
        /// <summary>
        /// Used with a member suffix such as ".IsConditionTrue" to form the {MethodName} value in
        /// every entry this wrapper writes.
        /// </summary>
        private const string TargetName = "Galmeria.ValueObjectsComparison.Comparators.PascalComparator";

        private readonly IValueObjectComparator _comparator;
        private readonly ILogger _logger;

        internal CallLoggerForPascalComparator(IValueObjectComparator comparator, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull<IValueObjectComparator>(comparator, nameof(comparator));
            Guard.ThrowIf.Argument.IsNull<ILogger>(logger, nameof(logger));
            _logger = logger;
            _comparator = comparator;
        }

        public bool IsConditionTrue(ComparisonOperator comparisonOperator, object leftOperand, object rightOperand)
        {
            // The operands are formatted with their own ToString, and a null operand becomes empty
            // text. The operator shows as its enum name.
            string arguments =
                $"Galmeria.ModelsRepository.DataProvider.ComparisonOperator comparisonOperator = {comparisonOperator} " +
                $"object leftOperand = {leftOperand} " +
                $"object rightOperand = {rightOperand} ";
            return LogCall(TargetName + ".IsConditionTrue", arguments,
                () => _comparator.IsConditionTrue(comparisonOperator, leftOperand, rightOperand));
        }

        public Type SupportedType =>
            LogCall(TargetName + ".get_SupportedType", string.Empty, () => _comparator.SupportedType);

        public ConstantList<ComparisonOperator> SupportedOperators =>
            LogCall(TargetName + ".get_SupportedOperators", string.Empty, () => _comparator.SupportedOperators);

        private T LogCall<T>(string methodName, string arguments, Func<T> call)
        {
            // The "is called" entry is written before the stopwatch starts, so its own cost is not
            // part of the logged time.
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
                // Logged at warning level, unlike the debug entries. The bare throw after it
                // rethrows the same exception object unchanged.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }
}

/*
 * Sits in front of another IValueObjectComparator and logs each call to it, returning exactly what
 * the inner comparator returns. IsConditionTrue formats its operator and two operands into one
 * argument text, while the property getters log empty arguments. Every member then runs through
 * LogCall, which logs entry, times the delegated call and logs the result with whole milliseconds.
 * A thrown exception is logged as a warning and rethrown as is.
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
    internal sealed class CallLoggerForPosition3DCollectionComparator : IValueObjectComparator
    {
        private const string TargetName = "Galmeria.ValueObjectsComparison.Comparators.Position3DCollectionComparator";

        private readonly IValueObjectComparator _comparator;
        private readonly ILogger _logger;

        internal CallLoggerForPosition3DCollectionComparator(IValueObjectComparator comparator, ILogger logger)
        {
            // The guard checks run first, so neither field is set from an argument that failed the
            // check.
            Guard.ThrowIf.Argument.IsNull<IValueObjectComparator>(comparator, nameof(comparator));
            Guard.ThrowIf.Argument.IsNull<ILogger>(logger, nameof(logger));
            _logger = logger;
            _comparator = comparator;
        }

        public bool IsConditionTrue(ComparisonOperator comparisonOperator, object leftOperand, object rightOperand)
        {
            // The text is built before LogCall runs and is passed as one logged value. A null
            // operand prints as nothing after "=", so null and empty-string operands look alike in
            // the log.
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
            // Written before timing starts, with the message template's named placeholders filled
            // in order by methodName then arguments.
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
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                // Rethrowing with a bare throw keeps the caller's view of the failure the same as
                // without the wrapper.
                throw;
            }
        }
    }
}

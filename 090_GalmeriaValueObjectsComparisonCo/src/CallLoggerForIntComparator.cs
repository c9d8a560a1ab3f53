/*
 * Forwards every call to an inner IValueObjectComparator and logs it along the way, without
 * changing what comes back. Each member follows the same order: it logs a Debug entry with the
 * method name and arguments, starts a Stopwatch, calls the inner comparator, and logs the return
 * value with the elapsed milliseconds. If the inner call throws, a Warning with the exception is
 * logged before the exception is rethrown unchanged. The inner comparator and the logger are
 * readonly fields set once, and no other state is kept.
 */
using System;
using System.Text;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.Collections.WriteProtected.Constant.List;
using Galmeria.Common.Logging;

namespace Galmeria.ValueObjectsComparison.Comparators
{
    [Galmeria.Interceptors.InterceptorProxyClass()]
    [System.Diagnostics.DebuggerStepThrough()]
    internal sealed class CallLoggerForIntComparator : IValueObjectComparator
    {
        /// <summary>
        /// The inner comparator; each member's result is whatever it returns.
        /// </summary>
        readonly IValueObjectComparator __item0;

        readonly Galmeria.Common.Logging.ILogger _logger;

        /// <summary>
        /// Both arguments are checked by the null guard before either is stored.
        /// </summary>
        internal CallLoggerForIntComparator(IValueObjectComparator __value, Galmeria.Common.Logging.ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            this._logger = logger;
            this.__item0 = __value;
        }

        public bool IsConditionTrue(Galmeria.ModelsRepository.DataProvider.ComparisonOperator comparisonOperator, object? leftOperand, object? rightOperand)
        {
            // A fixed name for IntComparator; it does not change with the comparator actually
            // passed in.
            string methodName = "Galmeria.ValueObjectsComparison.Comparators.IntComparator.IsConditionTrue";
            StringBuilder argumentsBuilder = new StringBuilder();
            argumentsBuilder.Append($"Galmeria.ModelsRepository.DataProvider.ComparisonOperator comparisonOperator = {comparisonOperator} ");
            argumentsBuilder.Append($"object leftOperand = {leftOperand} ");
            argumentsBuilder.Append($"object rightOperand = {rightOperand} ");
            // The entry is logged before timing begins, so the formatting and logging cost is kept
            // out of the measured duration.
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
            var sw = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The wrapped comparator decides the result; no check or conversion of the
                // operands happens here.
                var __ret = __item0.IsConditionTrue(comparisonOperator, leftOperand, rightOperand);
                sw.Stop();
                // The logged duration drops any fraction, so 0.9 ms appears as 0 ms.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __ret, sw.ElapsedMilliseconds);
                return __ret;
            }
            catch (Exception exc)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exc);
                // A bare throw preserves the original stack trace, so the caller sees the same
                // exception it would see without this wrapper.
                throw;
            }
        }

        public System.Type SupportedType
        {
            get
            {
                string methodName = "Galmeria.ValueObjectsComparison.Comparators.IntComparator.get_SupportedType";
                var argumentsBuilder = new System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
                var sw = System.Diagnostics.Stopwatch.StartNew();

                try
                {
                    // The Type from the inner comparator is logged and then returned as the same
                    // object.
                    var __ret = __item0.SupportedType;
                    sw.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __ret, sw.ElapsedMilliseconds);
                    return __ret;
                }
                catch (Exception exc)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exc);
                    throw;
                }
            }
        }

        public ConstantList<Galmeria.ModelsRepository.DataProvider.ComparisonOperator> SupportedOperators
        {
            get
            {
                string methodName = "Galmeria.ValueObjectsComparison.Comparators.IntComparator.get_SupportedOperators";
                var argumentsBuilder = new System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
                var sw = System.Diagnostics.Stopwatch.StartNew();

                try
                {
                    var __ret = __item0.SupportedOperators;
                    sw.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __ret, sw.ElapsedMilliseconds);
                    return __ret;
                }
                catch (Exception exc)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exc);
                    throw;
                }
            }
        }
    }
}

/*
 * Sits in front of another IValueObjectComparator and records each call that passes through,
 * returning exactly what the wrapped comparator returns. For the comparison method and both
 * properties, it writes a Debug entry with the formatted arguments and starts a Stopwatch before
 * delegating. After a normal return it logs the result together with the time taken. An exception
 * from the wrapped comparator is logged as a Warning and then rethrown unchanged. The two readonly
 * fields are fixed in the constructor and are the wrapper's only state.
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
    internal sealed class CallLoggerForGraphicSymbolPathComparator : IValueObjectComparator
    {
        /// <summary>
        /// The wrapped comparator; all answers come from it, and this class adds only logging
        /// around each call.
        /// </summary>
        readonly IValueObjectComparator __item0;

        readonly Galmeria.Common.Logging.ILogger _logger;

        /// <summary>
        /// The null guard runs on both arguments before any field is assigned.
        /// </summary>
        internal CallLoggerForGraphicSymbolPathComparator(IValueObjectComparator __value, Galmeria.Common.Logging.ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            this._logger = logger;
            this.__item0 = __value;
        }

        public bool IsConditionTrue(Galmeria.ModelsRepository.DataProvider.ComparisonOperator comparisonOperator, object? leftOperand, object? rightOperand)
        {
            // The name is hard-coded to GraphicSymbolPathComparator, not taken from the wrapped
            // object, so logs name that method even if another comparator is wrapped.
            string methodName = "Galmeria.ValueObjectsComparison.Comparators.GraphicSymbolPathComparator.IsConditionTrue";
            StringBuilder argumentsBuilder = new StringBuilder();
            // Each value is formatted with its ToString at call time, and the three parts are
            // joined with trailing spaces into one Arguments string.
            argumentsBuilder.Append($"Galmeria.ModelsRepository.DataProvider.ComparisonOperator comparisonOperator = {comparisonOperator} ");
            argumentsBuilder.Append($"object leftOperand = {leftOperand} ");
            argumentsBuilder.Append($"object rightOperand = {rightOperand} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
            // The Stopwatch starts after the entry is logged, so the measured time covers the
            // wrapped call and excludes the argument formatting.
            var sw = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __ret = __item0.IsConditionTrue(comparisonOperator, leftOperand, rightOperand);
                sw.Stop();
                // The duration is whole milliseconds with the fraction cut off, so 12.9 ms logs as
                // 12.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __ret, sw.ElapsedMilliseconds);
                return __ret;
            }
            catch (Exception exc)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exc);
                // Rethrowing with a bare throw preserves the original stack trace; the Warning is
                // the only added effect on failure.
                throw;
            }
        }

        public System.Type SupportedType
        {
            get
            {
                string methodName = "Galmeria.ValueObjectsComparison.Comparators.GraphicSymbolPathComparator.get_SupportedType";
                var argumentsBuilder = new System.Text.StringBuilder();
                // A getter has no arguments, so an empty string fills the Arguments placeholder.
                _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
                var sw = System.Diagnostics.Stopwatch.StartNew();

                try
                {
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
                string methodName = "Galmeria.ValueObjectsComparison.Comparators.GraphicSymbolPathComparator.get_SupportedOperators";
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

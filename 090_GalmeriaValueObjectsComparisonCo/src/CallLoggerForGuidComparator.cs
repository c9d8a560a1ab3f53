/*
 * Adds call logging around an IValueObjectComparator supplied at construction, while leaving its
 * answers untouched. Each member writes a Debug entry naming the method and its arguments and
 * times the forwarded call with a Stopwatch. It then logs either the returned value with the
 * elapsed milliseconds or, if the call throws, a Warning with the exception. After that Warning,
 * the same exception is rethrown to the caller. Nothing is cached: every property read and every
 * comparison reaches the wrapped comparator again.
 */
using System;
using System.Text;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.Collections.WriteProtected.Constant.List;
using Galmeria.Common.Logging;

namespace Galmeria.ValueObjectsComparison.Comparators
{
    /// <summary>
    /// With this attribute, the debugger passes through the logging code rather than stopping in it
    /// during stepping.
    /// </summary>
    [Galmeria.Interceptors.InterceptorProxyClass()]
    [System.Diagnostics.DebuggerStepThrough()]
    internal sealed class CallLoggerForGuidComparator : IValueObjectComparator
    {
        /// <summary>
        /// The comparator this wrapper delegates to; its results are returned as they are.
        /// </summary>
        readonly IValueObjectComparator __item0;

        readonly Galmeria.Common.Logging.ILogger _logger;

        /// <summary>
        /// Neither argument may be null, and both are checked before the fields are set.
        /// </summary>
        internal CallLoggerForGuidComparator(IValueObjectComparator __value, Galmeria.Common.Logging.ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            this._logger = logger;
            this.__item0 = __value;
        }

        public bool IsConditionTrue(Galmeria.ModelsRepository.DataProvider.ComparisonOperator comparisonOperator, object? leftOperand, object? rightOperand)
        {
            // The logged method name is a literal naming GuidComparator, independent of the actual
            // type behind the wrapped comparator.
            string methodName = "Galmeria.ValueObjectsComparison.Comparators.GuidComparator.IsConditionTrue";
            StringBuilder argumentsBuilder = new StringBuilder();
            argumentsBuilder.Append($"Galmeria.ModelsRepository.DataProvider.ComparisonOperator comparisonOperator = {comparisonOperator} ");
            argumentsBuilder.Append($"object leftOperand = {leftOperand} ");
            // A null rightOperand interpolates as an empty string, so it cannot be told apart in
            // the log from an operand whose ToString is empty.
            argumentsBuilder.Append($"object rightOperand = {rightOperand} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
            var sw = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __ret = __item0.IsConditionTrue(comparisonOperator, leftOperand, rightOperand);
                sw.Stop();
                // The Stopwatch is stopped before logging, so the logging itself is not counted; a
                // 0.4 ms comparison shows as 0 ms.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __ret, sw.ElapsedMilliseconds);
                return __ret;
            }
            catch (Exception exc)
            {
                // On failure the method name and the exception object go to the logger at Warning
                // level, with no elapsed time.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exc);
                throw;
            }
        }

        public System.Type SupportedType
        {
            get
            {
                string methodName = "Galmeria.ValueObjectsComparison.Comparators.GuidComparator.get_SupportedType";
                var argumentsBuilder = new System.Text.StringBuilder();
                // The Arguments text is empty here because a property getter takes no parameters.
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
                string methodName = "Galmeria.ValueObjectsComparison.Comparators.GuidComparator.get_SupportedOperators";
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

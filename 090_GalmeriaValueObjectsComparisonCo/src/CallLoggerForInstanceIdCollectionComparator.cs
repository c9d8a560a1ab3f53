/*
 * Acts as a logging decorator over an IValueObjectComparator, delegating the comparison and both
 * property reads and passing each result back unchanged. Every member first logs a Debug entry
 * with its name and arguments and then times the delegated call. On return it logs the value and
 * the duration in milliseconds. On an exception it logs a Warning with the exception and rethrows
 * it, so failures still reach the caller. Both the wrapped comparator and the logger are readonly
 * and set in the constructor; the class holds nothing else.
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
    internal sealed class CallLoggerForInstanceIdCollectionComparator : IValueObjectComparator
    {
        /// <summary>
        /// The inner comparator; every result this class returns comes straight from it.
        /// </summary>
        readonly IValueObjectComparator __item0;

        readonly Galmeria.Common.Logging.ILogger _logger;

        /// <summary>
        /// Both constructor arguments are passed to the null guard before any assignment happens.
        /// </summary>
        internal CallLoggerForInstanceIdCollectionComparator(IValueObjectComparator __value, Galmeria.Common.Logging.ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            this._logger = logger;
            this.__item0 = __value;
        }

        public bool IsConditionTrue(Galmeria.ModelsRepository.DataProvider.ComparisonOperator comparisonOperator, object? leftOperand, object? rightOperand)
        {
            // The method name is fixed to InstanceIdCollectionComparator, so log entries name that
            // comparator regardless of what instance was wrapped.
            string methodName = "Galmeria.ValueObjectsComparison.Comparators.InstanceIdCollectionComparator.IsConditionTrue";
            // Arguments are formatted into one string so the Debug entry carries them under a
            // single Arguments placeholder.
            StringBuilder argumentsBuilder = new StringBuilder();
            argumentsBuilder.Append($"Galmeria.ModelsRepository.DataProvider.ComparisonOperator comparisonOperator = {comparisonOperator} ");
            argumentsBuilder.Append($"object leftOperand = {leftOperand} ");
            argumentsBuilder.Append($"object rightOperand = {rightOperand} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
            // Timing begins only after the entry log is written, so the logged time covers just
            // the delegated call.
            var sw = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __ret = __item0.IsConditionTrue(comparisonOperator, leftOperand, rightOperand);
                sw.Stop();
                // Whole milliseconds are logged with the fraction cut off, so a 5.8 ms call
                // appears as 5 ms.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __ret, sw.ElapsedMilliseconds);
                return __ret;
            }
            catch (Exception exc)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exc);
                // A bare throw rethrows the caught exception with its original stack trace,
                // leaving the caller's view of the failure unchanged.
                throw;
            }
        }

        public System.Type SupportedType
        {
            get
            {
                string methodName = "Galmeria.ValueObjectsComparison.Comparators.InstanceIdCollectionComparator.get_SupportedType";
                var argumentsBuilder = new System.Text.StringBuilder();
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
                string methodName = "Galmeria.ValueObjectsComparison.Comparators.InstanceIdCollectionComparator.get_SupportedOperators";
                var argumentsBuilder = new System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
                var sw = System.Diagnostics.Stopwatch.StartNew();

                try
                {
                    // The list instance from the wrapped comparator is both logged and returned as
                    // the same reference.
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

/*
 * Wraps an IValueObjectComparator so that each use of it is written to a logger, while passing
 * every result through as returned. The comparison method and both property getters share one
 * pattern: log a Debug entry with the call and its arguments, start a Stopwatch, delegate, then
 * log the result with the elapsed milliseconds. When the delegate throws, the wrapper logs a
 * Warning with the exception and rethrows it. The delegate and logger come in through the
 * constructor and are readonly, so the wrapper holds no other state.
 */
using System;
using System.Text;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.Collections.WriteProtected.Constant.List;
using Galmeria.Common.Logging;

namespace Galmeria.ValueObjectsComparison.Comparators
{
    /// <summary>
    /// The debugger steps through these members rather than halting in them, so stepping reaches
    /// the wrapped comparator directly.
    /// </summary>
    [Galmeria.Interceptors.InterceptorProxyClass()]
    [System.Diagnostics.DebuggerStepThrough()]
    internal sealed class CallLoggerForInstanceIdComparator : IValueObjectComparator
    {
        /// <summary>
        /// The comparator whose answers this wrapper passes through unchanged.
        /// </summary>
        readonly IValueObjectComparator __item0;

        readonly Galmeria.Common.Logging.ILogger _logger;

        /// <summary>
        /// The null guard checks both arguments before the fields are written.
        /// </summary>
        internal CallLoggerForInstanceIdComparator(IValueObjectComparator __value, Galmeria.Common.Logging.ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            this._logger = logger;
            this.__item0 = __value;
        }

        public bool IsConditionTrue(Galmeria.ModelsRepository.DataProvider.ComparisonOperator comparisonOperator, object? leftOperand, object? rightOperand)
        {
            // This literal names InstanceIdComparator, not the wrapper or the runtime type of the
            // wrapped object, so logs attribute calls to that method.
            string methodName = "Galmeria.ValueObjectsComparison.Comparators.InstanceIdComparator.IsConditionTrue";
            StringBuilder argumentsBuilder = new StringBuilder();
            argumentsBuilder.Append($"Galmeria.ModelsRepository.DataProvider.ComparisonOperator comparisonOperator = {comparisonOperator} ");
            // If leftOperand is null, interpolation yields an empty string, and the log shows
            // nothing after the equals sign.
            argumentsBuilder.Append($"object leftOperand = {leftOperand} ");
            argumentsBuilder.Append($"object rightOperand = {rightOperand} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
            var sw = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __ret = __item0.IsConditionTrue(comparisonOperator, leftOperand, rightOperand);
                sw.Stop();
                // Elapsed time is truncated to whole milliseconds, so a 2.6 ms call logs as 2 ms.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __ret, sw.ElapsedMilliseconds);
                return __ret;
            }
            catch (Exception exc)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exc);
                // Rethrowing with a bare throw keeps the original stack trace; on this path only
                // the Warning is added and no duration is logged.
                throw;
            }
        }

        public System.Type SupportedType
        {
            get
            {
                string methodName = "Galmeria.ValueObjectsComparison.Comparators.InstanceIdComparator.get_SupportedType";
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
                string methodName = "Galmeria.ValueObjectsComparison.Comparators.InstanceIdComparator.get_SupportedOperators";
                var argumentsBuilder = new System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
                var sw = System.Diagnostics.Stopwatch.StartNew();

                try
                {
                    // The wrapped comparator is asked again on every read, so its result is not
                    // cached here.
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

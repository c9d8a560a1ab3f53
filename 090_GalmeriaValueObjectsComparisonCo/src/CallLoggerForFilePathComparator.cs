/*
 * Wraps another IValueObjectComparator and logs each call made through it, without changing any
 * result. Every member follows the same path: it formats its arguments, writes a Debug entry,
 * starts a Stopwatch and forwards the call to the wrapped comparator. On success it then logs the
 * return value with the elapsed milliseconds. If the wrapped call throws, it logs a Warning
 * carrying the exception and rethrows it. The wrapped comparator and the logger are set once in
 * the constructor and are readonly, so the wrapper keeps no other state between calls.
 */
using System;
using System.Text;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.Collections.WriteProtected.Constant.List;
using Galmeria.Common.Logging;

namespace Galmeria.ValueObjectsComparison.Comparators
{
    /// <summary>
    /// The debugger steps through this class's members instead of stopping in them, so stepping in
    /// from a caller carries on into the wrapped comparator.
    /// </summary>
    [Galmeria.Interceptors.InterceptorProxyClass()]
    [System.Diagnostics.DebuggerStepThrough()]
    internal sealed class CallLoggerForFilePathComparator : IValueObjectComparator
    {
        /// <summary>
        /// The comparator that does the real work; each member forwards to it and returns its
        /// answer unchanged.
        /// </summary>
        readonly IValueObjectComparator __item0;

        readonly Galmeria.Common.Logging.ILogger _logger;

        /// <summary>
        /// Both dependencies go through the null guard before either field is stored.
        /// </summary>
        internal CallLoggerForFilePathComparator(IValueObjectComparator __value, Galmeria.Common.Logging.ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            this._logger = logger;
            this.__item0 = __value;
        }

        public bool IsConditionTrue(Galmeria.ModelsRepository.DataProvider.ComparisonOperator comparisonOperator, object? leftOperand, object? rightOperand)
        {
            // This fixed string names FilePathComparator rather than this wrapper, so log entries
            // read as calls on that method whatever comparator was passed in.
            string methodName = "Galmeria.ValueObjectsComparison.Comparators.FilePathComparator.IsConditionTrue";
            StringBuilder argumentsBuilder = new StringBuilder();
            argumentsBuilder.Append($"Galmeria.ModelsRepository.DataProvider.ComparisonOperator comparisonOperator = {comparisonOperator} ");
            // Interpolation turns a null operand into an empty string, so a null leftOperand logs
            // with nothing after the equals sign.
            argumentsBuilder.Append($"object leftOperand = {leftOperand} ");
            argumentsBuilder.Append($"object rightOperand = {rightOperand} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
            var sw = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __ret = __item0.IsConditionTrue(comparisonOperator, leftOperand, rightOperand);
                sw.Stop();
                // ElapsedMilliseconds drops the fraction, so a call taking 0.7 ms logs as 0 ms.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __ret, sw.ElapsedMilliseconds);
                return __ret;
            }
            catch (Exception exc)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exc);
                // A bare throw keeps the original stack trace, so callers see the same failure
                // they would see without the wrapper; no duration is logged on this path.
                throw;
            }
        }

        public System.Type SupportedType
        {
            get
            {
                string methodName = "Galmeria.ValueObjectsComparison.Comparators.FilePathComparator.get_SupportedType";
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
                string methodName = "Galmeria.ValueObjectsComparison.Comparators.FilePathComparator.get_SupportedOperators";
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

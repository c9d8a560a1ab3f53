/*
 * Puts a logging layer around an IValueObjectComparator supplied at construction, returning its
 * answers unchanged. For the comparison method and both getters, it writes a Debug entry with the
 * method name and its arguments and times the delegated call with a Stopwatch. On success it logs
 * the result with the duration in milliseconds. On failure it logs a Warning with the exception
 * and then rethrows it, so error handling upstream is unaffected. The delegate and the logger are
 * readonly fields assigned once in the constructor.
 */
using System;
using System.Text;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.Collections.WriteProtected.Constant.List;
using Galmeria.Common.Logging;

namespace Galmeria.ValueObjectsComparison.Comparators
{
    /// <summary>
    /// During stepping, the debugger does not stop inside this class's members but carries on
    /// through them.
    /// </summary>
    [Galmeria.Interceptors.InterceptorProxyClass()]
    [System.Diagnostics.DebuggerStepThrough()]
    internal sealed class CallLoggerForKilogramComparator : IValueObjectComparator
    {
        /// <summary>
        /// The delegate comparator; this class returns its results without changes.
        /// </summary>
        readonly IValueObjectComparator __item0;

        readonly Galmeria.Common.Logging.ILogger _logger;

        /// <summary>
        /// The null guard is applied to both arguments before any field is assigned.
        /// </summary>
        internal CallLoggerForKilogramComparator(IValueObjectComparator __value, Galmeria.Common.Logging.ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            this._logger = logger;
            this.__item0 = __value;
        }

        public bool IsConditionTrue(Galmeria.ModelsRepository.DataProvider.ComparisonOperator comparisonOperator, object? leftOperand, object? rightOperand)
        {
            // The name is a literal for KilogramComparator, so entries name that method even if a
            // different comparator is wrapped.
            string methodName = "Galmeria.ValueObjectsComparison.Comparators.KilogramComparator.IsConditionTrue";
            StringBuilder argumentsBuilder = new StringBuilder();
            argumentsBuilder.Append($"Galmeria.ModelsRepository.DataProvider.ComparisonOperator comparisonOperator = {comparisonOperator} ");
            argumentsBuilder.Append($"object leftOperand = {leftOperand} ");
            // Operands are formatted with ToString when the call is made; a null operand becomes
            // an empty string in the log.
            argumentsBuilder.Append($"object rightOperand = {rightOperand} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
            var sw = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __ret = __item0.IsConditionTrue(comparisonOperator, leftOperand, rightOperand);
                sw.Stop();
                // The Stopwatch is stopped before this entry, and the fraction of a millisecond is
                // dropped, so 3.7 ms logs as 3.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __ret, sw.ElapsedMilliseconds);
                return __ret;
            }
            catch (Exception exc)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exc);
                // A bare throw passes the original exception and stack trace on to the caller
                // after the Warning is written.
                throw;
            }
        }

        public System.Type SupportedType
        {
            get
            {
                string methodName = "Galmeria.ValueObjectsComparison.Comparators.KilogramComparator.get_SupportedType";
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
                string methodName = "Galmeria.ValueObjectsComparison.Comparators.KilogramComparator.get_SupportedOperators";
                var argumentsBuilder = new System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
                var sw = System.Diagnostics.Stopwatch.StartNew();

                try
                {
                    // The operator list from the delegate is logged and returned as the same
                    // reference, and it is fetched anew on every read.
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

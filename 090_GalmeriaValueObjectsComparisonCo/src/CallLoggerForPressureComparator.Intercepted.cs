#pragma warning disable 1591, 435
/*
<?xml version="1.0"?>
<doc>
    <assembly>
        <name>Galmeria.ValueObjectsComparison</name>
    </assembly>
    <members>
        <member name="T:Galmeria.ValueObjectsComparison.Comparators.CallLoggerForPressureComparator">
            <summary>Intercepted class for PressureComparator</summary>
            <remarks>WARNING! THIS CODE IS GENERATED AUTOMATICALLY. PLEASE DO NOT MODIFY IT!</remarks>
        </member>
        <member name="M:Galmeria.ValueObjectsComparison.Comparators.CallLoggerForPressureComparator.#ctor(Galmeria.ValueObjectsComparison.IValueObjectComparator,Galmeria.Common.Logging.ILogger)">
            <summary>Constructor of intercepted class</summary>
            <remarks>WARNING! THIS CODE IS GENERATED AUTOMATICALLY. PLEASE DO NOT MODIFY IT!</remarks>
        </member>
        <member name="M:Galmeria.ValueObjectsComparison.Comparators.CallLoggerForPressureComparator.IsConditionTrue(Galmeria.ModelsRepository.DataProvider.ComparisonOperator,System.Object,System.Object)">
            <summary>Intercepted method IsConditionTrue</summary>
            <remarks>WARNING! THIS CODE IS GENERATED AUTOMATICALLY. PLEASE DO NOT MODIFY IT!</remarks>
        </member>
        <member name="P:Galmeria.ValueObjectsComparison.Comparators.CallLoggerForPressureComparator.SupportedType">
            <summary>Intercepted property SupportedType</summary>
            <remarks>WARNING! THIS CODE IS GENERATED AUTOMATICALLY. PLEASE DO NOT MODIFY IT!</remarks>
        </member>
        <member name="P:Galmeria.ValueObjectsComparison.Comparators.CallLoggerForPressureComparator.SupportedOperators">
            <summary>Intercepted property SupportedOperators</summary>
            <remarks>WARNING! THIS CODE IS GENERATED AUTOMATICALLY. PLEASE DO NOT MODIFY IT!</remarks>
        </member>
    </members>
</doc>
*/
namespace Galmeria.ValueObjectsComparison.Comparators
{
    using global::Galmeria.Common.Logging;

    /// <summary>Intercepted class for PressureComparator</summary>
    /// <remarks>WARNING! THIS CODE IS GENERATED AUTOMATICALLY. PLEASE DO NOT MODIFY IT!</remarks>
    [global::System.Diagnostics.DebuggerStepThrough]
    [global::Galmeria.Interceptors.InterceptorProxyClass()]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "All")]
    internal sealed class CallLoggerForPressureComparator : global::Galmeria.ValueObjectsComparison.IValueObjectComparator
    {
        /// <summary>
        /// All work is delegated to this comparator. Results and exceptions pass through unchanged;
        /// only log entries are added.
        /// </summary>
        private readonly global::Galmeria.ValueObjectsComparison.IValueObjectComparator __item0;
        private readonly global::Galmeria.Common.Logging.ILogger _logger;

        /// <summary>Constructor of intercepted class</summary>
        /// <remarks>WARNING! THIS CODE IS GENERATED AUTOMATICALLY. PLEASE DO NOT MODIFY IT!</remarks>
        internal CallLoggerForPressureComparator(global::Galmeria.ValueObjectsComparison.IValueObjectComparator __value, global::Galmeria.Common.Logging.ILogger logger)
        {
            // Checked before either assignment, so a null comparator or logger stops construction
            // instead of surfacing on the first call.
            global::Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            global::Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            this._logger = logger;
            this.__item0 = __value;
        }

        /// <summary>Intercepted method IsConditionTrue</summary>
        /// <remarks>WARNING! THIS CODE IS GENERATED AUTOMATICALLY. PLEASE DO NOT MODIFY IT!</remarks>
        public bool IsConditionTrue(global::Galmeria.ModelsRepository.DataProvider.ComparisonOperator comparisonOperator, object leftOperand, object rightOperand)
        {
            // The logged name is PressureComparator's, not the wrapper's, so log searches by
            // comparator name find these entries.
            var methodName = "Galmeria.ValueObjectsComparison.Comparators.PressureComparator.IsConditionTrue";
            var arguments = new global::System.Text.StringBuilder();
            {
                // Operands are rendered through their ToString and each piece ends with a space.
                // For right operand 3 the text ends "object rightOperand = 3 ". A null operand
                // shows as nothing after the equals sign.
                _ = arguments.Append($"Galmeria.ModelsRepository.DataProvider.ComparisonOperator {nameof(comparisonOperator)} = {comparisonOperator} ");
                _ = arguments.Append($"object {nameof(leftOperand)} = {leftOperand} ");
                _ = arguments.Append($"object {nameof(rightOperand)} = {rightOperand} ");
            }

            // Formatting happens before the try, so if an operand's ToString throws, no Warning is
            // written and the exception reaches the caller directly.
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            // The timer starts after the "is called" entry, so the duration excludes that logging.
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var result = this.__item0.IsConditionTrue(comparisonOperator, leftOperand, rightOperand);
                // ElapsedMilliseconds is a whole number. Any call shorter than 1 ms logs as 0, and
                // 2.6 ms logs as 2.
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (global::System.Exception ex)
            {
                // The failure entry carries the exception but no elapsed time.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                // throw without an operand rethrows the same exception with its stack trace
                // intact.
                throw;
            }
        }

        /// <summary>Intercepted property SupportedType</summary>
        /// <remarks>WARNING! THIS CODE IS GENERATED AUTOMATICALLY. PLEASE DO NOT MODIFY IT!</remarks>
        public global::System.Type SupportedType
        {
            get
            {
                // The get_ prefix follows the runtime name of a property getter, matching what
                // stack traces show.
                var methodName = "Galmeria.ValueObjectsComparison.Comparators.PressureComparator.get_SupportedType";
                var arguments = new global::System.Text.StringBuilder();
                // The empty argument text keeps the same template as method calls, since a getter
                // takes no parameters.
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
                var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    var result = this.__item0.SupportedType;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                    return result;
                }
                catch (global::System.Exception ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                    throw;
                }
            }
        }

        /// <summary>Intercepted property SupportedOperators</summary>
        /// <remarks>WARNING! THIS CODE IS GENERATED AUTOMATICALLY. PLEASE DO NOT MODIFY IT!</remarks>
        public global::Galmeria.Collections.WriteProtected.Constant.List.ConstantList<global::Galmeria.ModelsRepository.DataProvider.ComparisonOperator> SupportedOperators
        {
            get
            {
                var methodName = "Galmeria.ValueObjectsComparison.Comparators.PressureComparator.get_SupportedOperators";
                var arguments = new global::System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
                var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    var result = this.__item0.SupportedOperators;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                    return result;
                }
                catch (global::System.Exception ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                    throw;
                }
            }
        }
    }
}
#pragma warning restore 1591, 435

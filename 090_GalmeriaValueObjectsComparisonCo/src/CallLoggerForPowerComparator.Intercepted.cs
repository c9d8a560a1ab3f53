#pragma warning disable 1591, 435
/*
<?xml version="1.0"?>
<doc>
    <assembly>
        <name>Galmeria.ValueObjectsComparison</name>
    </assembly>
    <members>
        <member name="T:Galmeria.ValueObjectsComparison.Comparators.CallLoggerForPowerComparator">
            <summary>Intercepted class for PowerComparator</summary>
            <remarks>WARNING! THIS CODE IS GENERATED AUTOMATICALLY. PLEASE DO NOT MODIFY IT!</remarks>
        </member>
        <member name="M:Galmeria.ValueObjectsComparison.Comparators.CallLoggerForPowerComparator.#ctor(Galmeria.ValueObjectsComparison.IValueObjectComparator,Galmeria.Common.Logging.ILogger)">
            <summary>Constructor of intercepted class</summary>
            <remarks>WARNING! THIS CODE IS GENERATED AUTOMATICALLY. PLEASE DO NOT MODIFY IT!</remarks>
        </member>
        <member name="M:Galmeria.ValueObjectsComparison.Comparators.CallLoggerForPowerComparator.IsConditionTrue(Galmeria.ModelsRepository.DataProvider.ComparisonOperator,System.Object,System.Object)">
            <summary>Intercepted method IsConditionTrue</summary>
            <remarks>WARNING! THIS CODE IS GENERATED AUTOMATICALLY. PLEASE DO NOT MODIFY IT!</remarks>
        </member>
        <member name="P:Galmeria.ValueObjectsComparison.Comparators.CallLoggerForPowerComparator.SupportedType">
            <summary>Intercepted property SupportedType</summary>
            <remarks>WARNING! THIS CODE IS GENERATED AUTOMATICALLY. PLEASE DO NOT MODIFY IT!</remarks>
        </member>
        <member name="P:Galmeria.ValueObjectsComparison.Comparators.CallLoggerForPowerComparator.SupportedOperators">
            <summary>Intercepted property SupportedOperators</summary>
            <remarks>WARNING! THIS CODE IS GENERATED AUTOMATICALLY. PLEASE DO NOT MODIFY IT!</remarks>
        </member>
    </members>
</doc>
*/
namespace Galmeria.ValueObjectsComparison.Comparators
{
    using global::Galmeria.Common.Logging;

    /// <summary>Intercepted class for PowerComparator</summary>
    /// <remarks>WARNING! THIS CODE IS GENERATED AUTOMATICALLY. PLEASE DO NOT MODIFY IT!</remarks>
    [global::System.Diagnostics.DebuggerStepThrough]
    [global::Galmeria.Interceptors.InterceptorProxyClass()]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "All")]
    internal sealed class CallLoggerForPowerComparator : global::Galmeria.ValueObjectsComparison.IValueObjectComparator
    {
        /// <summary>
        /// Every call and property read is forwarded to this comparator. The wrapper adds log
        /// entries but never changes its answers or its exceptions.
        /// </summary>
        private readonly global::Galmeria.ValueObjectsComparison.IValueObjectComparator __item0;
        private readonly global::Galmeria.Common.Logging.ILogger _logger;

        /// <summary>Constructor of intercepted class</summary>
        /// <remarks>WARNING! THIS CODE IS GENERATED AUTOMATICALLY. PLEASE DO NOT MODIFY IT!</remarks>
        internal CallLoggerForPowerComparator(global::Galmeria.ValueObjectsComparison.IValueObjectComparator __value, global::Galmeria.Common.Logging.ILogger logger)
        {
            // Both guards run before any field is set, so a missing comparator or logger fails at
            // construction rather than on the first comparison.
            global::Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            global::Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            this._logger = logger;
            this.__item0 = __value;
        }

        /// <summary>Intercepted method IsConditionTrue</summary>
        /// <remarks>WARNING! THIS CODE IS GENERATED AUTOMATICALLY. PLEASE DO NOT MODIFY IT!</remarks>
        public bool IsConditionTrue(global::Galmeria.ModelsRepository.DataProvider.ComparisonOperator comparisonOperator, object leftOperand, object rightOperand)
        {
            // Entries carry the wrapped comparator's name, not this wrapper's, so they read as
            // coming from PowerComparator itself.
            var methodName = "Galmeria.ValueObjectsComparison.Comparators.PowerComparator.IsConditionTrue";
            var arguments = new global::System.Text.StringBuilder();
            {
                // Each fragment ends in a space, so the text ends with one too. With operands 5
                // and 7 the tail is "object leftOperand = 5 object rightOperand = 7 ". A null
                // operand renders as empty text after the equals sign.
                _ = arguments.Append($"Galmeria.ModelsRepository.DataProvider.ComparisonOperator {nameof(comparisonOperator)} = {comparisonOperator} ");
                _ = arguments.Append($"object {nameof(leftOperand)} = {leftOperand} ");
                _ = arguments.Append($"object {nameof(rightOperand)} = {rightOperand} ");
            }

            // The argument text is built on every call and outside the try. An exception raised
            // while formatting an operand therefore leaves without the Warning entry.
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            // Started after the first entry is written, so the measured time covers only the
            // wrapped call.
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var result = this.__item0.IsConditionTrue(comparisonOperator, leftOperand, rightOperand);
                // Stopped before the second entry, so its writing is not counted.
                // ElapsedMilliseconds truncates, so a call taking 0.9 ms is reported as 0.
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (global::System.Exception ex)
            {
                // No duration is logged on failure; the stopwatch is simply left running.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                // A bare throw keeps the original stack trace, so the caller sees the same
                // exception it would get without the wrapper.
                throw;
            }
        }

        /// <summary>Intercepted property SupportedType</summary>
        /// <remarks>WARNING! THIS CODE IS GENERATED AUTOMATICALLY. PLEASE DO NOT MODIFY IT!</remarks>
        public global::System.Type SupportedType
        {
            get
            {
                // The get_ prefix matches how the runtime names a property getter in stack traces.
                var methodName = "Galmeria.ValueObjectsComparison.Comparators.PowerComparator.get_SupportedType";
                var arguments = new global::System.Text.StringBuilder();
                // A getter has no arguments, so an empty string is passed to keep a single message
                // template for every entry.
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
                var methodName = "Galmeria.ValueObjectsComparison.Comparators.PowerComparator.get_SupportedOperators";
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

#pragma warning disable 1591, 435
/*
<?xml version="1.0"?>
<doc>
    <assembly>
        <name>Galmeria.ValueObjectsComparison</name>
    </assembly>
    <members>
        <member name="T:Galmeria.ValueObjectsComparison.Comparators.CallLoggerForResistanceComparator">
            <summary>Intercepted class for ResistanceComparator</summary>
            <remarks>WARNING! THIS CODE IS GENERATED AUTOMATICALLY. PLEASE DO NOT MODIFY IT!</remarks>
        </member>
        <member name="M:Galmeria.ValueObjectsComparison.Comparators.CallLoggerForResistanceComparator.#ctor(Galmeria.ValueObjectsComparison.IValueObjectComparator,Galmeria.Common.Logging.ILogger)">
            <summary>Constructor of intercepted class</summary>
            <remarks>WARNING! THIS CODE IS GENERATED AUTOMATICALLY. PLEASE DO NOT MODIFY IT!</remarks>
        </member>
        <member name="M:Galmeria.ValueObjectsComparison.Comparators.CallLoggerForResistanceComparator.IsConditionTrue(Galmeria.ModelsRepository.DataProvider.ComparisonOperator,System.Object,System.Object)">
            <summary>Intercepted method IsConditionTrue</summary>
            <remarks>WARNING! THIS CODE IS GENERATED AUTOMATICALLY. PLEASE DO NOT MODIFY IT!</remarks>
        </member>
        <member name="P:Galmeria.ValueObjectsComparison.Comparators.CallLoggerForResistanceComparator.SupportedType">
            <summary>Intercepted property SupportedType</summary>
            <remarks>WARNING! THIS CODE IS GENERATED AUTOMATICALLY. PLEASE DO NOT MODIFY IT!</remarks>
        </member>
        <member name="P:Galmeria.ValueObjectsComparison.Comparators.CallLoggerForResistanceComparator.SupportedOperators">
            <summary>Intercepted property SupportedOperators</summary>
            <remarks>WARNING! THIS CODE IS GENERATED AUTOMATICALLY. PLEASE DO NOT MODIFY IT!</remarks>
        </member>
    </members>
</doc>
*/
namespace Galmeria.ValueObjectsComparison.Comparators
{
    using global::Galmeria.Common.Logging;

    /// <summary>Intercepted class for ResistanceComparator</summary>
    /// <remarks>WARNING! THIS CODE IS GENERATED AUTOMATICALLY. PLEASE DO NOT MODIFY IT!</remarks>
    [global::System.Diagnostics.DebuggerStepThrough]
    [global::Galmeria.Interceptors.InterceptorProxyClass()]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "All")]
    internal sealed class CallLoggerForResistanceComparator : global::Galmeria.ValueObjectsComparison.IValueObjectComparator
    {
        /// <summary>
        /// The comparator every member delegates to. The wrapper passes its results and exceptions
        /// through untouched.
        /// </summary>
        private readonly global::Galmeria.ValueObjectsComparison.IValueObjectComparator __item0;
        private readonly global::Galmeria.Common.Logging.ILogger _logger;

        /// <summary>Constructor of intercepted class</summary>
        /// <remarks>WARNING! THIS CODE IS GENERATED AUTOMATICALLY. PLEASE DO NOT MODIFY IT!</remarks>
        internal CallLoggerForResistanceComparator(global::Galmeria.ValueObjectsComparison.IValueObjectComparator __value, global::Galmeria.Common.Logging.ILogger logger)
        {
            // Both nulls are rejected before assignment, so a misbuilt wrapper fails immediately
            // rather than at its first comparison.
            global::Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            global::Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            this._logger = logger;
            this.__item0 = __value;
        }

        /// <summary>Intercepted method IsConditionTrue</summary>
        /// <remarks>WARNING! THIS CODE IS GENERATED AUTOMATICALLY. PLEASE DO NOT MODIFY IT!</remarks>
        public bool IsConditionTrue(global::Galmeria.ModelsRepository.DataProvider.ComparisonOperator comparisonOperator, object leftOperand, object rightOperand)
        {
            // Entries bear ResistanceComparator's name, not the wrapper's, so they are attributed
            // to the comparator being wrapped.
            var methodName = "Galmeria.ValueObjectsComparison.Comparators.ResistanceComparator.IsConditionTrue";
            var arguments = new global::System.Text.StringBuilder();
            {
                // Each Append ends with a space, so the text does too. Operands 220 and 100 give
                // "object leftOperand = 220 object rightOperand = 100 ". A null operand becomes
                // empty text.
                _ = arguments.Append($"Galmeria.ModelsRepository.DataProvider.ComparisonOperator {nameof(comparisonOperator)} = {comparisonOperator} ");
                _ = arguments.Append($"object {nameof(leftOperand)} = {leftOperand} ");
                _ = arguments.Append($"object {nameof(rightOperand)} = {rightOperand} ");
            }

            // This text is built on every call and before the try, so a throwing operand ToString
            // skips the Warning entry.
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            // Started after the first entry, so logging time is not part of the measured duration.
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var result = this.__item0.IsConditionTrue(comparisonOperator, leftOperand, rightOperand);
                // The returns entry comes after Stop and is not timed. ElapsedMilliseconds keeps
                // whole milliseconds only, so 3.7 ms logs as 3.
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (global::System.Exception ex)
            {
                // No elapsed time is logged for a failure, only the name and the exception.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                // A bare throw hands the caller the same exception with its stack trace unchanged.
                throw;
            }
        }

        /// <summary>Intercepted property SupportedType</summary>
        /// <remarks>WARNING! THIS CODE IS GENERATED AUTOMATICALLY. PLEASE DO NOT MODIFY IT!</remarks>
        public global::System.Type SupportedType
        {
            get
            {
                // get_ matches the runtime's name for a property getter, so the entry lines up
                // with stack traces.
                var methodName = "Galmeria.ValueObjectsComparison.Comparators.ResistanceComparator.get_SupportedType";
                var arguments = new global::System.Text.StringBuilder();
                // The empty argument text keeps a single template across method and getter
                // entries.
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
                var methodName = "Galmeria.ValueObjectsComparison.Comparators.ResistanceComparator.get_SupportedOperators";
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

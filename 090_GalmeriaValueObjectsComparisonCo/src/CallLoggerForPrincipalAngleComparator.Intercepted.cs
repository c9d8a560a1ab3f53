#pragma warning disable 1591, 435
/*
<?xml version="1.0"?>
<doc>
    <assembly>
        <name>Galmeria.ValueObjectsComparison</name>
    </assembly>
    <members>
        <member name="T:Galmeria.ValueObjectsComparison.Comparators.CallLoggerForPrincipalAngleComparator">
            <summary>Intercepted class for PrincipalAngleComparator</summary>
            <remarks>WARNING! THIS CODE IS GENERATED AUTOMATICALLY. PLEASE DO NOT MODIFY IT!</remarks>
        </member>
        <member name="M:Galmeria.ValueObjectsComparison.Comparators.CallLoggerForPrincipalAngleComparator.#ctor(Galmeria.ValueObjectsComparison.IValueObjectComparator,Galmeria.Common.Logging.ILogger)">
            <summary>Constructor of intercepted class</summary>
            <remarks>WARNING! THIS CODE IS GENERATED AUTOMATICALLY. PLEASE DO NOT MODIFY IT!</remarks>
        </member>
        <member name="M:Galmeria.ValueObjectsComparison.Comparators.CallLoggerForPrincipalAngleComparator.IsConditionTrue(Galmeria.ModelsRepository.DataProvider.ComparisonOperator,System.Object,System.Object)">
            <summary>Intercepted method IsConditionTrue</summary>
            <remarks>WARNING! THIS CODE IS GENERATED AUTOMATICALLY. PLEASE DO NOT MODIFY IT!</remarks>
        </member>
        <member name="P:Galmeria.ValueObjectsComparison.Comparators.CallLoggerForPrincipalAngleComparator.SupportedType">
            <summary>Intercepted property SupportedType</summary>
            <remarks>WARNING! THIS CODE IS GENERATED AUTOMATICALLY. PLEASE DO NOT MODIFY IT!</remarks>
        </member>
        <member name="P:Galmeria.ValueObjectsComparison.Comparators.CallLoggerForPrincipalAngleComparator.SupportedOperators">
            <summary>Intercepted property SupportedOperators</summary>
            <remarks>WARNING! THIS CODE IS GENERATED AUTOMATICALLY. PLEASE DO NOT MODIFY IT!</remarks>
        </member>
    </members>
</doc>
*/
namespace Galmeria.ValueObjectsComparison.Comparators
{
    using global::Galmeria.Common.Logging;

    /// <summary>Intercepted class for PrincipalAngleComparator</summary>
    /// <remarks>WARNING! THIS CODE IS GENERATED AUTOMATICALLY. PLEASE DO NOT MODIFY IT!</remarks>
    [global::System.Diagnostics.DebuggerStepThrough]
    [global::Galmeria.Interceptors.InterceptorProxyClass()]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "All")]
    internal sealed class CallLoggerForPrincipalAngleComparator : global::Galmeria.ValueObjectsComparison.IValueObjectComparator
    {
        /// <summary>
        /// Target of every forwarded call. The wrapper never substitutes a result or swallows an
        /// exception from it.
        /// </summary>
        private readonly global::Galmeria.ValueObjectsComparison.IValueObjectComparator __item0;
        private readonly global::Galmeria.Common.Logging.ILogger _logger;

        /// <summary>Constructor of intercepted class</summary>
        /// <remarks>WARNING! THIS CODE IS GENERATED AUTOMATICALLY. PLEASE DO NOT MODIFY IT!</remarks>
        internal CallLoggerForPrincipalAngleComparator(global::Galmeria.ValueObjectsComparison.IValueObjectComparator __value, global::Galmeria.Common.Logging.ILogger logger)
        {
            // Both checks come before the fields are assigned, so a wrapper never exists with a
            // null comparator or logger.
            global::Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            global::Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            this._logger = logger;
            this.__item0 = __value;
        }

        /// <summary>Intercepted method IsConditionTrue</summary>
        /// <remarks>WARNING! THIS CODE IS GENERATED AUTOMATICALLY. PLEASE DO NOT MODIFY IT!</remarks>
        public bool IsConditionTrue(global::Galmeria.ModelsRepository.DataProvider.ComparisonOperator comparisonOperator, object leftOperand, object rightOperand)
        {
            // This name is PrincipalAngleComparator's, not this class's, so entries are attributed
            // to the wrapped comparator.
            var methodName = "Galmeria.ValueObjectsComparison.Comparators.PrincipalAngleComparator.IsConditionTrue";
            var arguments = new global::System.Text.StringBuilder();
            {
                // Every Append adds a trailing space, leaving one at the end of the text. Operands
                // 30 and 45 give "object leftOperand = 30 object rightOperand = 45 ". A null
                // operand becomes empty text.
                _ = arguments.Append($"Galmeria.ModelsRepository.DataProvider.ComparisonOperator {nameof(comparisonOperator)} = {comparisonOperator} ");
                _ = arguments.Append($"object {nameof(leftOperand)} = {leftOperand} ");
                _ = arguments.Append($"object {nameof(rightOperand)} = {rightOperand} ");
            }

            // The text is assembled on every call, ahead of the try. A throwing ToString on an
            // operand therefore escapes with no Warning logged.
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            // Timing begins only after the first entry, so the reported duration is the wrapped
            // call alone.
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var result = this.__item0.IsConditionTrue(comparisonOperator, leftOperand, rightOperand);
                // Stopping before the second Debug entry keeps its cost out of the figure. The
                // value truncates to whole milliseconds, so 0.4 ms shows as 0.
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (global::System.Exception ex)
            {
                // A failed call logs no duration, only the method name and the exception.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                // The bare throw rethrows the caught exception unchanged, stack trace included.
                throw;
            }
        }

        /// <summary>Intercepted property SupportedType</summary>
        /// <remarks>WARNING! THIS CODE IS GENERATED AUTOMATICALLY. PLEASE DO NOT MODIFY IT!</remarks>
        public global::System.Type SupportedType
        {
            get
            {
                // The get_ form is the runtime name of the SupportedType getter, as seen in stack
                // traces.
                var methodName = "Galmeria.ValueObjectsComparison.Comparators.PrincipalAngleComparator.get_SupportedType";
                var arguments = new global::System.Text.StringBuilder();
                // With no parameters the builder stays empty, and it is still passed so all
                // entries use one template.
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
                var methodName = "Galmeria.ValueObjectsComparison.Comparators.PrincipalAngleComparator.get_SupportedOperators";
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

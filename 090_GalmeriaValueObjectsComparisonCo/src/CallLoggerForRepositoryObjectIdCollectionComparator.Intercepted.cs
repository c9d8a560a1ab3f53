#pragma warning disable 1591, 435
/*
<?xml version="1.0"?>
<doc>
    <assembly>
        <name>Galmeria.ValueObjectsComparison</name>
    </assembly>
    <members>
        <member name="T:Galmeria.ValueObjectsComparison.Comparators.CallLoggerForRepositoryObjectIdCollectionComparator">
            <summary>Intercepted class for RepositoryObjectIdCollectionComparator</summary>
            <remarks>WARNING! THIS CODE IS GENERATED AUTOMATICALLY. PLEASE DO NOT MODIFY IT!</remarks>
        </member>
        <member name="M:Galmeria.ValueObjectsComparison.Comparators.CallLoggerForRepositoryObjectIdCollectionComparator.#ctor(Galmeria.ValueObjectsComparison.IValueObjectComparator,Galmeria.Common.Logging.ILogger)">
            <summary>Constructor of intercepted class</summary>
            <remarks>WARNING! THIS CODE IS GENERATED AUTOMATICALLY. PLEASE DO NOT MODIFY IT!</remarks>
        </member>
        <member name="M:Galmeria.ValueObjectsComparison.Comparators.CallLoggerForRepositoryObjectIdCollectionComparator.IsConditionTrue(Galmeria.ModelsRepository.DataProvider.ComparisonOperator,System.Object,System.Object)">
            <summary>Intercepted method IsConditionTrue</summary>
            <remarks>WARNING! THIS CODE IS GENERATED AUTOMATICALLY. PLEASE DO NOT MODIFY IT!</remarks>
        </member>
        <member name="P:Galmeria.ValueObjectsComparison.Comparators.CallLoggerForRepositoryObjectIdCollectionComparator.SupportedType">
            <summary>Intercepted property SupportedType</summary>
            <remarks>WARNING! THIS CODE IS GENERATED AUTOMATICALLY. PLEASE DO NOT MODIFY IT!</remarks>
        </member>
        <member name="P:Galmeria.ValueObjectsComparison.Comparators.CallLoggerForRepositoryObjectIdCollectionComparator.SupportedOperators">
            <summary>Intercepted property SupportedOperators</summary>
            <remarks>WARNING! THIS CODE IS GENERATED AUTOMATICALLY. PLEASE DO NOT MODIFY IT!</remarks>
        </member>
    </members>
</doc>
*/
namespace Galmeria.ValueObjectsComparison.Comparators
{
    using global::Galmeria.Common.Logging;

    /// <summary>Intercepted class for RepositoryObjectIdCollectionComparator</summary>
    /// <remarks>WARNING! THIS CODE IS GENERATED AUTOMATICALLY. PLEASE DO NOT MODIFY IT!</remarks>
    [global::System.Diagnostics.DebuggerStepThrough]
    [global::Galmeria.Interceptors.InterceptorProxyClass()]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "All")]
    internal sealed class CallLoggerForRepositoryObjectIdCollectionComparator : global::Galmeria.ValueObjectsComparison.IValueObjectComparator
    {
        /// <summary>
        /// Holds the comparator that does the real work. This wrapper returns its result as is and
        /// lets its exceptions through.
        /// </summary>
        private readonly global::Galmeria.ValueObjectsComparison.IValueObjectComparator __item0;
        private readonly global::Galmeria.Common.Logging.ILogger _logger;

        /// <summary>Constructor of intercepted class</summary>
        /// <remarks>WARNING! THIS CODE IS GENERATED AUTOMATICALLY. PLEASE DO NOT MODIFY IT!</remarks>
        internal CallLoggerForRepositoryObjectIdCollectionComparator(global::Galmeria.ValueObjectsComparison.IValueObjectComparator __value, global::Galmeria.Common.Logging.ILogger logger)
        {
            // Guards precede the assignments, so passing null for either argument aborts
            // construction before the wrapper can be used.
            global::Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            global::Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            this._logger = logger;
            this.__item0 = __value;
        }

        /// <summary>Intercepted method IsConditionTrue</summary>
        /// <remarks>WARNING! THIS CODE IS GENERATED AUTOMATICALLY. PLEASE DO NOT MODIFY IT!</remarks>
        public bool IsConditionTrue(global::Galmeria.ModelsRepository.DataProvider.ComparisonOperator comparisonOperator, object leftOperand, object rightOperand)
        {
            // Entries are tagged with RepositoryObjectIdCollectionComparator's name rather than
            // the wrapper's, so they group with that comparator.
            var methodName = "Galmeria.ValueObjectsComparison.Comparators.RepositoryObjectIdCollectionComparator.IsConditionTrue";
            var arguments = new global::System.Text.StringBuilder();
            {
                // Each piece ends with a space, so the whole text does as well. A collection
                // operand shows whatever its ToString returns, which may be just a type name
                // rather than the ids. A null operand shows as empty text.
                _ = arguments.Append($"Galmeria.ModelsRepository.DataProvider.ComparisonOperator {nameof(comparisonOperator)} = {comparisonOperator} ");
                _ = arguments.Append($"object {nameof(leftOperand)} = {leftOperand} ");
                _ = arguments.Append($"object {nameof(rightOperand)} = {rightOperand} ");
            }

            // Building the text happens outside the try and on every call. An exception from an
            // operand's ToString propagates without a Warning entry.
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            // Begun after the "is called" entry, so the time logged belongs to the wrapped call
            // only.
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var result = this.__item0.IsConditionTrue(comparisonOperator, leftOperand, rightOperand);
                // Stopped first so the returns entry is not timed. ElapsedMilliseconds drops
                // fractions: 1.8 ms logs as 1.
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (global::System.Exception ex)
            {
                // On failure no elapsed time is recorded; the entry holds the name and the
                // exception.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                // A plain throw rethrows the original exception, keeping its stack trace for the
                // caller.
                throw;
            }
        }

        /// <summary>Intercepted property SupportedType</summary>
        /// <remarks>WARNING! THIS CODE IS GENERATED AUTOMATICALLY. PLEASE DO NOT MODIFY IT!</remarks>
        public global::System.Type SupportedType
        {
            get
            {
                // get_SupportedType is the runtime's name for this property's getter, the form
                // stack traces use.
                var methodName = "Galmeria.ValueObjectsComparison.Comparators.RepositoryObjectIdCollectionComparator.get_SupportedType";
                var arguments = new global::System.Text.StringBuilder();
                // The builder is empty for a getter. It is passed anyway so every entry fits the
                // same template.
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
                var methodName = "Galmeria.ValueObjectsComparison.Comparators.RepositoryObjectIdCollectionComparator.get_SupportedOperators";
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

using System.Diagnostics;
using System.Text;
using Galmeria.Interceptors;
using Galmeria.Collections.WriteProtected.Constant.List;
using Galmeria.Common.Logging;

namespace Galmeria.ValueObjectsComparison.Comparators;

/// <summary>
/// Debugger stepping skips these members, so stepping into a call lands in the wrapped comparator.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
[Galmeria.Interceptors.InterceptorProxyClassAttribute]
internal sealed class CallLoggerForMultilineStringComparator : global::Galmeria.ValueObjectsComparison.IValueObjectComparator
{
    /// <summary>
    /// Receives the comparator to wrap and the logger used by all members.
    /// </summary>
    internal CallLoggerForMultilineStringComparator(global::Galmeria.ValueObjectsComparison.IValueObjectComparator __value, global::Galmeria.Common.Logging.ILogger logger)
    {
        // Each argument goes through the guard before either field is written.
        global::Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        global::Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        __item0 = __value;
    }

    public bool IsConditionTrue(global::Galmeria.ModelsRepository.DataProvider.ComparisonOperator comparisonOperator, object leftOperand, object rightOperand)
    {
        // This fixed string is the method name in every entry below; the wrapper's own type name
        // does not appear.
        const string methodName = "Galmeria.ValueObjectsComparison.Comparators.MultilineStringComparator.IsConditionTrue";
        StringBuilder arguments = new StringBuilder();
        // For operands "a" and "b", the text reads "…comparisonOperator = <operator text> object
        // leftOperand = a object rightOperand = b " with a trailing space. Line breaks inside an
        // operand are copied into the log text as they are.
        arguments.Append($"Galmeria.ModelsRepository.DataProvider.ComparisonOperator comparisonOperator = {comparisonOperator} ");
        arguments.Append($"object leftOperand = {leftOperand} ");
        arguments.Append($"object rightOperand = {rightOperand} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        // Starting the stopwatch after the entry log keeps logging time out of the measurement.
        var startedAt = Stopwatch.StartNew();
        try
        {
            var __returnValue = __item0.IsConditionTrue(comparisonOperator, leftOperand, rightOperand);
            // The stopwatch is stopped before the result log, so the reported time covers only the
            // forwarded call.
            startedAt.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __returnValue, startedAt.ElapsedMilliseconds);
            return __returnValue;
        }
        catch (global::System.Exception ex)
        {
            // A thrown exception is logged as a warning with no elapsed time, then rethrown with
            // its original stack trace by the bare throw.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }

    public System.Type SupportedType
    {
        get
        {
            const string methodName = "Galmeria.ValueObjectsComparison.Comparators.MultilineStringComparator.get_SupportedType";
            StringBuilder arguments = new StringBuilder();
            // There are no parameters here, so an empty argument text is logged.
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var startedAt = Stopwatch.StartNew();
            try
            {
                var __returnValue = __item0.SupportedType;
                startedAt.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __returnValue, startedAt.ElapsedMilliseconds);
                return __returnValue;
            }
            catch (global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
    }

    public ConstantList<global::Galmeria.ModelsRepository.DataProvider.ComparisonOperator> SupportedOperators
    {
        get
        {
            const string methodName = "Galmeria.ValueObjectsComparison.Comparators.MultilineStringComparator.get_SupportedOperators";
            StringBuilder arguments = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var startedAt = Stopwatch.StartNew();
            try
            {
                // The list is fetched from the wrapped comparator on each read and not kept by the
                // wrapper.
                var __returnValue = __item0.SupportedOperators;
                startedAt.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __returnValue, startedAt.ElapsedMilliseconds);
                return __returnValue;
            }
            catch (global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
    }

    /// <summary>
    /// Set in the constructor and never reassigned.
    /// </summary>
    private readonly global::Galmeria.ValueObjectsComparison.IValueObjectComparator __item0;
    private readonly global::Galmeria.Common.Logging.ILogger _logger;
}

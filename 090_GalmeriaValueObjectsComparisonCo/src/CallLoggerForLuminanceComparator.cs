/*
 * Sits in front of another value-object comparator and passes every call through unchanged. Each
 * member logs at debug level when called and again when it returns, along with the elapsed time. A
 * member that throws logs a warning and rethrows the same exception, so behaviour is otherwise
 * identical to the wrapped comparator. The logger and target are supplied once to the constructor
 * and kept in read-only fields.
 */
using System.Diagnostics;
using System.Text;
using Galmeria.Interceptors;
using Galmeria.Collections.WriteProtected.Constant.List;
using Galmeria.Common.Logging;

namespace Galmeria.ValueObjectsComparison.Comparators;

/// <summary>
/// This attribute makes the debugger step over this class's members, so stepping into a call ends
/// up in the wrapped comparator.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
[Galmeria.Interceptors.InterceptorProxyClassAttribute]
internal sealed class CallLoggerForLuminanceComparator : global::Galmeria.ValueObjectsComparison.IValueObjectComparator
{
    /// <summary>
    /// The constructor does no work beyond checking the two references and storing them.
    /// </summary>
    internal CallLoggerForLuminanceComparator(global::Galmeria.ValueObjectsComparison.IValueObjectComparator __value, global::Galmeria.Common.Logging.ILogger logger)
    {
        global::Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        global::Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        // Nothing reads either field until a member is called, so the order of these two
        // assignments does not matter.
        _logger = logger;
        __item0 = __value;
    }

    public bool IsConditionTrue(global::Galmeria.ModelsRepository.DataProvider.ComparisonOperator comparisonOperator, object leftOperand, object rightOperand)
    {
        // Log entries use this constant as the method name, not this wrapper's type name.
        const string methodName = "Galmeria.ValueObjectsComparison.Comparators.LuminanceComparator.IsConditionTrue";
        StringBuilder arguments = new StringBuilder();
        // For operands 5 and 7, the three appends produce "…comparisonOperator = <operator text>
        // object leftOperand = 5 object rightOperand = 7 ", with a trailing space.
        arguments.Append($"Galmeria.ModelsRepository.DataProvider.ComparisonOperator comparisonOperator = {comparisonOperator} ");
        arguments.Append($"object leftOperand = {leftOperand} ");
        arguments.Append($"object rightOperand = {rightOperand} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var startedAt = Stopwatch.StartNew();
        try
        {
            // The result is held in a local so it can be logged and returned without calling the
            // comparator twice.
            var __returnValue = __item0.IsConditionTrue(comparisonOperator, leftOperand, rightOperand);
            startedAt.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __returnValue, startedAt.ElapsedMilliseconds);
            return __returnValue;
        }
        catch (global::System.Exception ex)
        {
            // A failing call logs no duration, because the stopwatch is reported only on success.
            // The bare throw rethrows the original exception.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }

    public System.Type SupportedType
    {
        get
        {
            const string methodName = "Galmeria.ValueObjectsComparison.Comparators.LuminanceComparator.get_SupportedType";
            StringBuilder arguments = new StringBuilder();
            // With no parameters to describe, the getter logs an empty argument text.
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
            // This property is forwarded on every read, so each read writes two debug entries and
            // is timed on its own.
            const string methodName = "Galmeria.ValueObjectsComparison.Comparators.LuminanceComparator.get_SupportedOperators";
            StringBuilder arguments = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var startedAt = Stopwatch.StartNew();
            try
            {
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
    /// The decorated comparator; it is assigned only in the constructor.
    /// </summary>
    private readonly global::Galmeria.ValueObjectsComparison.IValueObjectComparator __item0;
    private readonly global::Galmeria.Common.Logging.ILogger _logger;
}

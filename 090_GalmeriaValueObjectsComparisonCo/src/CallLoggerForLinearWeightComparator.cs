/*
 * Decorates an inner value-object comparator. Each call is logged at debug level with its
 * arguments before it runs, and again with its result and elapsed milliseconds after it. Any
 * exception is logged as a warning and rethrown. All three members follow the same sequence: log,
 * start timer, forward, stop timer, log. The inner comparator and the logger are held in read-only
 * fields set by the constructor.
 */
using System.Diagnostics;
using System.Text;
using Galmeria.Interceptors;
using Galmeria.Collections.WriteProtected.Constant.List;
using Galmeria.Common.Logging;

namespace Galmeria.ValueObjectsComparison.Comparators;

[System.Diagnostics.DebuggerStepThrough]
[Galmeria.Interceptors.InterceptorProxyClassAttribute]
internal sealed class CallLoggerForLinearWeightComparator : global::Galmeria.ValueObjectsComparison.IValueObjectComparator
{
    /// <summary>
    /// Takes the comparator to decorate and a logger. A caller holding this object in place of the
    /// comparator gets the same answers.
    /// </summary>
    internal CallLoggerForLinearWeightComparator(global::Galmeria.ValueObjectsComparison.IValueObjectComparator __value, global::Galmeria.Common.Logging.ILogger logger)
    {
        global::Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        // Each argument is guarded separately, and nameof passes the parameter's own name, so the
        // check is tied to the argument it concerns.
        global::Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        __item0 = __value;
    }

    public bool IsConditionTrue(global::Galmeria.ModelsRepository.DataProvider.ComparisonOperator comparisonOperator, object leftOperand, object rightOperand)
    {
        // This name, not the wrapper's, appears in every log entry this method writes.
        const string methodName = "Galmeria.ValueObjectsComparison.Comparators.LinearWeightComparator.IsConditionTrue";
        StringBuilder arguments = new StringBuilder();
        arguments.Append($"Galmeria.ModelsRepository.DataProvider.ComparisonOperator comparisonOperator = {comparisonOperator} ");
        // Operands are formatted through their ToString here, before the try block. An exception
        // raised while formatting is therefore not logged by the catch below.
        arguments.Append($"object leftOperand = {leftOperand} ");
        arguments.Append($"object rightOperand = {rightOperand} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        // The stopwatch starts after the entry log, so the cost of logging is not counted.
        var startedAt = Stopwatch.StartNew();
        try
        {
            var __returnValue = __item0.IsConditionTrue(comparisonOperator, leftOperand, rightOperand);
            // Stopping before the result log keeps that log's own time out of the reported figure.
            startedAt.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __returnValue, startedAt.ElapsedMilliseconds);
            return __returnValue;
        }
        catch (global::System.Exception ex)
        {
            // Only this path logs at warning level, and it reports no elapsed time. The bare throw
            // keeps the original exception and stack trace.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }

    public System.Type SupportedType
    {
        get
        {
            const string methodName = "Galmeria.ValueObjectsComparison.Comparators.LinearWeightComparator.get_SupportedType";
            StringBuilder arguments = new StringBuilder();
            // The argument text stays empty because a property getter takes no parameters.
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
            const string methodName = "Galmeria.ValueObjectsComparison.Comparators.LinearWeightComparator.get_SupportedOperators";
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
    /// Set once by the constructor and read by all three members.
    /// </summary>
    private readonly global::Galmeria.ValueObjectsComparison.IValueObjectComparator __item0;
    private readonly global::Galmeria.Common.Logging.ILogger _logger;
}

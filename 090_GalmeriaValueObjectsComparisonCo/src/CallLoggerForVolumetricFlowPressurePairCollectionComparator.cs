/*
 * Wraps another IValueObjectComparator and logs each call made through it. Each member writes a
 * Debug entry with its arguments, times only the inner call with a Stopwatch, then writes a Debug
 * entry with the result and elapsed milliseconds. If the inner call throws, a Warning entry
 * records the exception and the same exception is rethrown. Otherwise the inner result is returned
 * unchanged. The logger and the inner comparator are set once in the constructor and shared by all
 * three members.
 */
using System.Text;
using Galmeria.Collections.WriteProtected.Constant.List;
using Galmeria.Common.Logging;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.Interceptors;
using Galmeria.Collections.WriteProtected;
using Galmeria.Collections.Enumerators;
using System.Diagnostics;

namespace Galmeria.ValueObjectsComparison.Comparators;

/// <summary>
/// The debugger steps over this class, so stepping in from a caller goes straight on to the wrapped
/// comparator.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForVolumetricFlowPressurePairCollectionComparator : IValueObjectComparator
{
    private readonly ILogger _logger;

    internal CallLoggerForVolumetricFlowPressurePairCollectionComparator(IValueObjectComparator __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        __item0 = __value;
    }

    public bool IsConditionTrue(ComparisonOperator comparisonOperator, object leftOperand, object rightOperand)
    {
        // This fixed string names VolumetricFlowPressurePairCollectionComparator and is not read
        // from the runtime type of __item0, so any comparator passed in is logged under this name.
        var methodName = "Galmeria.ValueObjectsComparison.Comparators.VolumetricFlowPressurePairCollectionComparator.IsConditionTrue";
        var stringBuilder = new StringBuilder();
        // Interpolation uses each value's ToString and renders null as nothing. A collection
        // operand shows whatever its ToString returns, which for a type that does not override it
        // is just the type name.
        stringBuilder.Append($"Galmeria.ModelsRepository.DataProvider.ComparisonOperator comparisonOperator = {comparisonOperator} ");
        stringBuilder.Append($"object leftOperand = {leftOperand} ");
        stringBuilder.Append($"object rightOperand = {rightOperand} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            var result = __item0.IsConditionTrue(comparisonOperator, leftOperand, rightOperand);
            // The stopwatch is stopped before logging, so the reported milliseconds leave out the
            // time spent on the log call.
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            // On failure no elapsed time is logged, and throw; keeps the original stack trace.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    public Type SupportedType
    {
        get
        {
            var methodName = "Galmeria.ValueObjectsComparison.Comparators.VolumetricFlowPressurePairCollectionComparator.get_SupportedType";
            var stringBuilder = new StringBuilder();
            // The empty builder gives an empty Arguments value, so the getters reuse the message
            // template of IsConditionTrue.
            _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                var result = __item0.SupportedType;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }

    public ConstantList<ComparisonOperator> SupportedOperators
    {
        get
        {
            var methodName = "Galmeria.ValueObjectsComparison.Comparators.VolumetricFlowPressurePairCollectionComparator.get_SupportedOperators";
            var stringBuilder = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                var result = __item0.SupportedOperators;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }

    /// <summary>
    /// This is the inner comparator that every member forwards to.
    /// </summary>
    private readonly IValueObjectComparator __item0;
}

/*
 * Wraps another comparator and forwards each member to it, adding logging around every call. Each
 * member logs the call and any arguments at Debug, times the inner call with a stopwatch, then
 * logs the result and elapsed milliseconds at Debug. Any exception from the inner comparator is
 * logged at Warning and rethrown unchanged. The wrapped comparator and logger are fixed at
 * construction, and no results are cached or altered, so callers see exactly what the inner
 * comparator returns.
 */
using System.Diagnostics;
using System.Text;
using Galmeria.Collections.WriteProtected.Constant.List;
using Galmeria.Interceptors;
using Galmeria.Common.Logging;
using Galmeria.ModelsRepository.DataProvider;
namespace Galmeria.ValueObjectsComparison.Comparators;
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForWireResistivityComparator : IValueObjectComparator
{
    /// <summary>
    /// The comparator that every member delegates to; it is set once in the constructor.
    /// </summary>
    private readonly IValueObjectComparator __item0;
    private readonly ILogger _logger;
    /// <summary>
    /// Both arguments are passed to the Guard null checks before either field is assigned.
    /// </summary>
    internal CallLoggerForWireResistivityComparator(IValueObjectComparator __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, "__value");
        Guard.ThrowIf.Argument.IsNull(logger, "logger");
        _logger = logger;
        __item0 = __value;
    }
    public bool IsConditionTrue(ComparisonOperator comparisonOperator, object leftOperand, object rightOperand)
    {
        // The logged name is the wrapped comparator's method, not this proxy's, so log entries
        // read as calls on that comparator.
        const string __methodInfoName = "Galmeria.ValueObjectsComparison.Comparators.WireResistivityComparator.IsConditionTrue";
        // Interpolation formats each value with its ToString, and a null operand appears as
        // nothing after "=". Each part ends with a space, so the parts stay separated in one
        // string.
        var __arguments = new StringBuilder();
        __arguments.Append($"Galmeria.ModelsRepository.DataProvider.ComparisonOperator comparisonOperator = {comparisonOperator} ");
        __arguments.Append($"object leftOperand = {leftOperand} ");
        __arguments.Append($"object rightOperand = {rightOperand} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodInfoName, __arguments.ToString());
        // The stopwatch starts after the call is logged, so the elapsed time covers only the inner
        // call, not the logging.
        Stopwatch sw = Stopwatch.StartNew();
        try
        {
            var __result = __item0.IsConditionTrue(comparisonOperator, leftOperand, rightOperand);
            sw.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodInfoName, __result, sw.ElapsedMilliseconds);
            return __result;
        }
        catch (Exception ex)
        {
            // `throw;` rethrows the same exception with its stack trace. On this path the
            // stopwatch is not stopped and no elapsed time is logged.
            _logger.Warning("{MethodName} throws {@Exception}", __methodInfoName, ex);
            throw;
        }
    }
    /// <summary>
    /// This follows the same logging pattern as IsConditionTrue. The builder stays empty because a
    /// getter has no arguments, so the logged Arguments value is an empty string.
    /// </summary>
    public Type SupportedType
    {
        get
        {
            const string __methodInfoName = "Galmeria.ValueObjectsComparison.Comparators.WireResistivityComparator.get_SupportedType";
            var __arguments = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", __methodInfoName, __arguments.ToString());
            Stopwatch sw = Stopwatch.StartNew();
            try
            {
                var __result = __item0.SupportedType;
                sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodInfoName, __result, sw.ElapsedMilliseconds);
                return __result;
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodInfoName, ex);
                throw;
            }
        }
    }
    /// <summary>
    /// Each read is forwarded to the inner comparator, and the list is logged through its own
    /// formatting.
    /// </summary>
    public ConstantList<ComparisonOperator> SupportedOperators
    {
        get
        {
            const string __methodInfoName = "Galmeria.ValueObjectsComparison.Comparators.WireResistivityComparator.get_SupportedOperators";
            var __arguments = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", __methodInfoName, __arguments.ToString());
            Stopwatch sw = Stopwatch.StartNew();
            try
            {
                var __result = __item0.SupportedOperators;
                sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodInfoName, __result, sw.ElapsedMilliseconds);
                return __result;
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodInfoName, ex);
                throw;
            }
        }
    }

}

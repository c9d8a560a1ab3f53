/*
 * Wraps another comparator and passes each member through to it, logging on the way. Before the
 * inner call, the member name and any arguments are written at Debug. The inner call is timed, and
 * the result is then logged with the elapsed milliseconds. If the inner call throws, the exception
 * is logged at Warning and rethrown as is. The proxy holds no state beyond the inner comparator
 * and the logger, which are supplied once at construction, and it returns the inner results
 * untouched.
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
internal sealed class CallLoggerForZeroToOneScalarComparator : IValueObjectComparator
{
    /// <summary>
    /// The inner comparator that receives every forwarded call; it is never reassigned.
    /// </summary>
    private readonly IValueObjectComparator __item0;
    private readonly ILogger _logger;
    /// <summary>
    /// The Guard null checks run on both arguments before anything is stored.
    /// </summary>
    internal CallLoggerForZeroToOneScalarComparator(IValueObjectComparator __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, "__value");
        Guard.ThrowIf.Argument.IsNull(logger, "logger");
        _logger = logger;
        __item0 = __value;
    }
    public bool IsConditionTrue(ComparisonOperator comparisonOperator, object leftOperand, object rightOperand)
    {
        // The name logged is that of the inner comparator's method, so the log shows which
        // comparator actually ran.
        const string __methodInfoName = "Galmeria.ValueObjectsComparison.Comparators.ZeroToOneScalarComparator.IsConditionTrue";
        // Each argument is written as its declared type, name and interpolated value, followed by
        // a space. A null operand leaves the text after "=" empty.
        var __arguments = new StringBuilder();
        __arguments.Append($"Galmeria.ModelsRepository.DataProvider.ComparisonOperator comparisonOperator = {comparisonOperator} ");
        __arguments.Append($"object leftOperand = {leftOperand} ");
        __arguments.Append($"object rightOperand = {rightOperand} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodInfoName, __arguments.ToString());
        // Timing begins only after the call has been logged, so the measurement holds just the
        // delegated work.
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
            // The exception is destructured into the log, and `throw;` keeps its original stack
            // trace. No timing is logged when the call fails.
            _logger.Warning("{MethodName} throws {@Exception}", __methodInfoName, ex);
            throw;
        }
    }
    /// <summary>
    /// A getter takes no arguments, so the builder stays empty and the logged Arguments value is an
    /// empty string.
    /// </summary>
    public Type SupportedType
    {
        get
        {
            const string __methodInfoName = "Galmeria.ValueObjectsComparison.Comparators.ZeroToOneScalarComparator.get_SupportedType";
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
    /// Nothing is cached: every read hits the inner comparator and logs again.
    /// </summary>
    public ConstantList<ComparisonOperator> SupportedOperators
    {
        get
        {
            const string __methodInfoName = "Galmeria.ValueObjectsComparison.Comparators.ZeroToOneScalarComparator.get_SupportedOperators";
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

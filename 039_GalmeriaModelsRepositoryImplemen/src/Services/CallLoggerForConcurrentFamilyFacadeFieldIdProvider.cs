/*
 *  WARNING!
 *  This source file is auto-generated and all changes you'll make here could be lost.
 */
#pragma warning disable
namespace Galmeria.ModelsRepository.Implementation.Services;

using System.Linq.Expressions;
using Galmeria.Interceptors;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.Services;
using Galmeria.Common.Logging;

/// <summary>
/// Logging proxy around IConcurrentFamilyFacadeFieldIdProvider. Each of its three methods logs the
/// accessor expression at debug level and times the forwarded call. On success it logs the returned
/// field id with the elapsed milliseconds; on an exception it logs a warning and rethrows. The
/// three bodies differ only in their method-name constant, their TFacade constraint and the wrapped
/// method they call.
/// </summary>
[InterceptorProxyClassAttribute]
[global::System.Diagnostics.DebuggerStepThroughAttribute]
internal sealed class CallLoggerForConcurrentFamilyFacadeFieldIdProvider : IConcurrentFamilyFacadeFieldIdProvider
{
    /// <summary>
    /// Receives every call after logging; assigned once in the constructor after a null check.
    /// </summary>
    private readonly IConcurrentFamilyFacadeFieldIdProvider __item0;
    private readonly ILogger _logger;
    internal CallLoggerForConcurrentFamilyFacadeFieldIdProvider(IConcurrentFamilyFacadeFieldIdProvider __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);

        this._logger = logger;
        this.__item0 = __value;
    }
    /// <summary>
    /// Repeats the interface's TFacade constraint so the forwarded generic call compiles with the
    /// same type arguments.
    /// </summary>
    public DataValueFieldId FromPredefinedFacade<TFacade, TProperty>(Expression<Func<TFacade, TProperty>> accessor) where TFacade : IPredefinedFamilyFacade
    {
        const string methodName = @"Galmeria.ModelsRepository.Implementation.Services.ConcurrentFamilyFacadeFieldIdProvider.FromPredefinedFacade";
        var tempStringBuilderVariable = new global::System.Text.StringBuilder();
        // Expression.ToString renders the lambda text, for example "f => f.Name", so the log shows
        // which facade member was requested. The label contains the literal words TFacade and
        // TProperty, not the closed types.
        tempStringBuilderVariable.Append($"System.Linq.Expressions.Expression<System.Func<TFacade, TProperty>> {nameof(accessor)} = {accessor} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, tempStringBuilderVariable.ToString());
        // The builder is dropped after its single use; its string has already been passed to the
        // logger.
        tempStringBuilderVariable = null;
        // Timing covers only the forwarded call, because the stopwatch is stopped before the
        // result is logged.
        var tempStopwatchVariable = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var tempReturnValue = __item0.FromPredefinedFacade<TFacade, TProperty>(accessor)
            ;
            tempStopwatchVariable.Stop();
            // The return value is logged only on success, and its text comes from
            // DataValueFieldId's own string conversion.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, tempReturnValue, tempStopwatchVariable.ElapsedMilliseconds);
            return tempReturnValue;
        }
        catch (global::System.Exception tempExceptionVariable)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, tempExceptionVariable);
            // Rethrows the original exception object, so the caller gets the wrapped provider's
            // error and not a new one.
            throw;
        }
    }
    /// <summary>
    /// Same flow as FromPredefinedFacade, for facades constrained to IMultipleFamilyFacade.
    /// </summary>
    public DataValueFieldId FromMultipleFacade<TFacade, TProperty>(Expression<Func<TFacade, TProperty>> accessor) where TFacade : IMultipleFamilyFacade
    {
        const string methodName = @"Galmeria.ModelsRepository.Implementation.Services.ConcurrentFamilyFacadeFieldIdProvider.FromMultipleFacade";
        var tempStringBuilderVariable = new global::System.Text.StringBuilder();
        tempStringBuilderVariable.Append($"System.Linq.Expressions.Expression<System.Func<TFacade, TProperty>> {nameof(accessor)} = {accessor} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, tempStringBuilderVariable.ToString());
        tempStringBuilderVariable = null;
        var tempStopwatchVariable = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // A multiple-facade accessor is forwarded only to the wrapped FromMultipleFacade,
            // never to the predefined or custom variant.
            var tempReturnValue = __item0.FromMultipleFacade<TFacade, TProperty>(accessor)
            ;
            tempStopwatchVariable.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, tempReturnValue, tempStopwatchVariable.ElapsedMilliseconds);
            return tempReturnValue;
        }
        catch (global::System.Exception tempExceptionVariable)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, tempExceptionVariable);
            throw;
        }
    }
    /// <summary>
    /// Same flow again, for facades constrained to ICustomFamilyFacade.
    /// </summary>
    public DataValueFieldId FromCustomFacade<TFacade, TProperty>(Expression<Func<TFacade, TProperty>> accessor) where TFacade : ICustomFamilyFacade
    {
        const string methodName = @"Galmeria.ModelsRepository.Implementation.Services.ConcurrentFamilyFacadeFieldIdProvider.FromCustomFacade";
        var tempStringBuilderVariable = new global::System.Text.StringBuilder();
        tempStringBuilderVariable.Append($"System.Linq.Expressions.Expression<System.Func<TFacade, TProperty>> {nameof(accessor)} = {accessor} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, tempStringBuilderVariable.ToString());
        tempStringBuilderVariable = null;
        var tempStopwatchVariable = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // Type arguments are passed explicitly so the wrapped call keeps the exact TFacade and
            // TProperty of this call.
            var tempReturnValue = __item0.FromCustomFacade<TFacade, TProperty>(accessor)
            ;
            tempStopwatchVariable.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, tempReturnValue, tempStopwatchVariable.ElapsedMilliseconds);
            return tempReturnValue;
        }
        catch (global::System.Exception tempExceptionVariable)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, tempExceptionVariable);
            throw;
        }
    }
}

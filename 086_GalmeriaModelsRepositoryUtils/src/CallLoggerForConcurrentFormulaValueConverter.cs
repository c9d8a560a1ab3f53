/*
 * Wraps another IConcurrentFormulaValueConverter and forwards each of its three methods to it
 * unchanged. Every call is logged at debug level twice: once with the formatted arguments before
 * forwarding, and once with the return value and elapsed milliseconds after it. An exception from
 * the wrapped converter is logged as a warning with the method name and then rethrown, so callers
 * see the same behaviour as without the wrapper. The wrapped converter and the logger are set once
 * in the constructor and shared by all methods, which keep no other state.
 */
#pragma warning disable CA1822 // Mark members as static
using System.Diagnostics.CodeAnalysis;
using Galmeria.Core.Container;
using Galmeria.Interceptors;
using Galmeria.ModelsRepository.Connection;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.DataProvider.EvaluableFields;
using Galmeria.Collections.WriteProtected.Constant.List;
using Galmeria.Common.Logging;

namespace Galmeria.ModelsRepository.Utils;

/// <summary>
/// Протоколирует вызовы <see cref="IConcurrentFormulaValueConverter"/>.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentFormulaValueConverter : IConcurrentFormulaValueConverter
{
    /// <summary>
    /// Decorated converter. Every return value, out value and exception seen by callers comes from
    /// it.
    /// </summary>
    private readonly IConcurrentFormulaValueConverter __item0;
    private readonly ILogger _logger;
    
    /// <summary>
    /// The constructor is internal, so instances are created only from inside this assembly. Either
    /// argument being null fails the guard before any field is assigned.
    /// </summary>
    internal CallLoggerForConcurrentFormulaValueConverter(IConcurrentFormulaValueConverter __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        __item0 = __value;
    }
    
    /// <summary>
    /// The out parameter is not logged with the inputs because it has no value until the wrapped
    /// call sets it.
    /// </summary>
    public bool TryConvertToFormulaWithDirectDependencies(IRepositoryConnectionDataAccess dataAccess, ModelId currentModelId, IIndirectFormulaValue indirectFormulaValue, [MaybeNullWhen(false)] out IFormulaValue formulaValue)
    {
        const string __method = "Galmeria.ModelsRepository.Utils.ConcurrentFormulaValueConverter.TryConvertToFormulaWithDirectDependencies";
        var __arguments = new System.Text.StringBuilder();
        __arguments.Append($"Galmeria.ModelsRepository.Connection.IRepositoryConnectionDataAccess dataAccess = {dataAccess} ");
        __arguments.Append($"Galmeria.ModelsRepository.DataProvider.ModelId currentModelId = {currentModelId} ");
        __arguments.Append($"Galmeria.ModelsRepository.DataProvider.EvaluableFields.IIndirectFormulaValue indirectFormulaValue = {indirectFormulaValue} ");
        _logger.Debug("{MethodName} is called {Arguments}", __method, __arguments.ToString());
        var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // The out parameter is passed straight through, so formulaValue is exactly what the
            // wrapped converter assigned. On an exception, control leaves by the rethrow and no
            // assignment is needed here.
            var __returnValue = __item0.TryConvertToFormulaWithDirectDependencies(dataAccess, currentModelId, indirectFormulaValue, out formulaValue);
            __stopwatch.Stop();
            // Only the boolean success flag is logged here, not the produced formula. The formula
            // is visible only to the caller through formulaValue.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __method, __returnValue, __stopwatch.ElapsedMilliseconds);
            return __returnValue;
        }
        catch (System.Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __method, __exception);
            throw;
        }
    }

    /// <summary>
    /// Both ConvertToIndirect overloads log under the same method name, so only the argument text
    /// tells them apart in the log.
    /// </summary>
    public IIndirectFormulaValue ConvertToIndirect(IRepositoryReadAccess readAccess, IEvaluableValueWithExpression evaluableValueWithExpression)
    {
        const string __method = "Galmeria.ModelsRepository.Utils.ConcurrentFormulaValueConverter.ConvertToIndirect";
        var __arguments = new System.Text.StringBuilder();
        __arguments.Append($"Galmeria.ModelsRepository.Connection.IRepositoryReadAccess readAccess = {readAccess} ");
        __arguments.Append($"Galmeria.ModelsRepository.DataProvider.EvaluableFields.IEvaluableValueWithExpression evaluableValueWithExpression = {evaluableValueWithExpression} ");
        _logger.Debug("{MethodName} is called {Arguments}", __method, __arguments.ToString());
        var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var __returnValue = __item0.ConvertToIndirect(readAccess, evaluableValueWithExpression);
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __method, __returnValue, __stopwatch.ElapsedMilliseconds);
            return __returnValue;
        }
        catch (System.Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __method, __exception);
            throw;
        }
    }

    /// <summary>
    /// Converts a whole dependency list in one call. The logged text for the list is whatever
    /// ConstantList's ToString produces.
    /// </summary>
    public ConstantList<IndirectInstanceFieldId> ConvertToIndirect(IRepositoryReadAccess readAccess, ConstantList<InstanceFieldId> dependencies)
    {
        const string __method = "Galmeria.ModelsRepository.Utils.ConcurrentFormulaValueConverter.ConvertToIndirect";
        var __arguments = new System.Text.StringBuilder();
        __arguments.Append($"Galmeria.ModelsRepository.Connection.IRepositoryReadAccess readAccess = {readAccess} ");
        __arguments.Append($"Galmeria.Collections.WriteProtected.Constant.List.ConstantList<Galmeria.ModelsRepository.DataProvider.InstanceFieldId> dependencies = {dependencies} ");
        _logger.Debug("{MethodName} is called {Arguments}", __method, __arguments.ToString());
        var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // Elapsed time covers only this forwarded call, because the stopwatch starts after the
            // argument text has been built and logged.
            var __returnValue = __item0.ConvertToIndirect(readAccess, dependencies);
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __method, __returnValue, __stopwatch.ElapsedMilliseconds);
            return __returnValue;
        }
        catch (System.Exception __exception)
        {
            // The warning is written before the rethrow, so a failing call leaves one debug entry
            // with the arguments and one warning entry, but no return entry.
            _logger.Warning("{MethodName} throws {@Exception}", __method, __exception);
            throw;
        }
    }
}

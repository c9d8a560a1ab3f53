/*
 *  WARNING!
 *  This source file is auto-generated and all changes you'll make here could be lost.
 */
#pragma warning disable
namespace Galmeria.ModelsRepository.Implementation.Services;

using Galmeria.Interceptors;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Families;
using Galmeria.ModelsRepository.Services;
using Galmeria.Common.Logging;

/// <summary>
/// Wraps another IConcurrentClearPropertyInstanceValueService and forwards each call to it
/// unchanged. It writes a debug entry with the arguments before the call and a debug entry with the
/// elapsed time after it, or writes a warning if the call throws. DebuggerStepThrough makes the
/// debugger step over this wrapper into the wrapped service.
/// </summary>
[InterceptorProxyClassAttribute]
[global::System.Diagnostics.DebuggerStepThroughAttribute]
internal sealed class CallLoggerForConcurrentClearPropertyInstanceValueService : IConcurrentClearPropertyInstanceValueService
{
    /// <summary>
    /// The wrapped service that does the real work; assigned once in the constructor after its null
    /// check.
    /// </summary>
    private readonly IConcurrentClearPropertyInstanceValueService __item0;
    private readonly ILogger _logger;
    internal CallLoggerForConcurrentClearPropertyInstanceValueService(IConcurrentClearPropertyInstanceValueService __value, ILogger logger)
    {
        // Both arguments are checked before either field is assigned, so a proxy is never built
        // with a null inner service or logger.
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);

        this._logger = logger;
        this.__item0 = __value;
    }
    public void ClearPropertyInstanceValue(IFamily family, DataValueFieldId fieldId)
    {
        // Names the wrapped implementation class rather than this proxy, so log entries read as
        // calls to the real service.
        const string methodName = @"Galmeria.ModelsRepository.Implementation.Services.ConcurrentClearPropertyInstanceValueService.ClearPropertyInstanceValue";
        var tempStringBuilderVariable = new global::System.Text.StringBuilder();
        // Arguments are rendered through string interpolation, so a null family or field id
        // appears as an empty value instead of failing here.
        tempStringBuilderVariable.Append($"Galmeria.ModelsRepository.Families.IFamily {nameof(family)} = {family} ");
        tempStringBuilderVariable.Append($"Galmeria.ModelsRepository.DataProvider.DataValueFieldId {nameof(fieldId)} = {fieldId} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, tempStringBuilderVariable.ToString());
        tempStringBuilderVariable = null;
        // Started after the "is called" entry is written, so formatting the arguments is not
        // counted in the elapsed time.
        var tempStopwatchVariable = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            __item0.ClearPropertyInstanceValue(family, fieldId)
            ;
            // Stopped only on success; the failure path logs no elapsed time.
            tempStopwatchVariable.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, tempStopwatchVariable.ElapsedMilliseconds);
        }
        catch (global::System.Exception tempExceptionVariable)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, tempExceptionVariable);
            // A bare throw rethrows the same exception with its original stack trace, so callers
            // see the wrapped service's failure unchanged and the warning is only an extra record.
            throw;
        }
    }
}

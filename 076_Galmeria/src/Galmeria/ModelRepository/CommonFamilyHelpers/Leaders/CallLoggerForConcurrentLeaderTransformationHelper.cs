/*
 * Wraps one object that implements both the leader global-position provider and the leader
 * transformation helper, and logs every call passed through it. Each public method formats its
 * arguments into a string, logs the call at debug level, and times the inner call with a
 * stopwatch. It then logs the result with the elapsed milliseconds, or logs a warning and rethrows
 * on an exception. Position queries go to the provider view of the object and the conversion call
 * goes to the helper view. The explicit interface members route back through the logging methods,
 * so callers using either interface are logged.
 */
using System;
using System.Diagnostics;
using Galmeria.Interceptors;
using Galmeria.ModelsRepository.BasicData;
using Galmeria.ModelsRepository.BasicData.Leaders;
using Galmeria.ModelsRepository.BasicData.Leaders.Enums;
using Guard;
using Galmeria.Common.Logging;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ModelRepository.CommonFamilyHelpers.Leaders;

/// <summary>
/// DebuggerStepThrough makes the debugger step over these bodies, so stepping lands in the wrapped
/// object instead.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentLeaderTransformationHelper : IConcurrentLeaderTransformationHelper, IConcurrentLeaderGlobalPositionProvider {
    /// <summary>
    /// Both fields hold the same instance, cast to the two interfaces it must implement.
    /// </summary>
    private readonly IConcurrentLeaderGlobalPositionProvider __item0;
    private readonly IConcurrentLeaderTransformationHelper __item1;
    private readonly ILogger _logger;

    /// <summary>
    /// The wrapped object is taken as object; if it lacks either interface, the casts below throw
    /// InvalidCastException and no wrapper is built.
    /// </summary>
    internal CallLoggerForConcurrentLeaderTransformationHelper(object __value, ILogger logger) {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        __item0 = (IConcurrentLeaderGlobalPositionProvider)__value;
        __item1 = (IConcurrentLeaderTransformationHelper)__value;
    }

    public LeaderPositionParameters GetGlobalPositionsTransformingOnlyUnbound(ILeaderBase leader, in TransformationMatrixStruct boundInstanceTransformation, in TransformationMatrixStruct worldTransformation,
        in TransformationMatrixStruct cameraTransformation) {
        // The logged name is a fixed string, so it does not follow a rename of the method.
        string methodName = "Galmeria.ModelRepository.CommonFamilyHelpers.Leaders.ConcurrentLeaderTransformationHelper.GetGlobalPositionsTransformingOnlyUnbound";
        // All arguments are formatted on every call, before the logger is reached, whether or not
        // debug output is kept; a null leader appears as empty text.
        var args = new System.Text.StringBuilder();
        args.Append($"Galmeria.ModelsRepository.BasicData.Leaders.ILeaderBase leader = {leader} ");
        args.Append($"Galmeria.Common.ValueObjects.Common.TransformationMatrixStruct boundInstanceTransformation = {boundInstanceTransformation} ");
        args.Append($"Galmeria.Common.ValueObjects.Common.TransformationMatrixStruct worldTransformation = {worldTransformation} ");
        args.Append($"Galmeria.Common.ValueObjects.Common.TransformationMatrixStruct cameraTransformation = {cameraTransformation} ");
        // The method name and the argument string fill the template's two placeholders in order.
        _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
        // Timing covers only the inner call, not the argument formatting above it.
        System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try {
            LeaderPositionParameters returnValue = __item0.GetGlobalPositionsTransformingOnlyUnbound(leader, boundInstanceTransformation, worldTransformation, cameraTransformation);
            stopwatch.Stop();
            // Elapsed time is logged only when the call returns; the warning path records the
            // exception without it.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
            return returnValue;
        } catch (Exception ex) {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            // A bare throw keeps the original stack trace, so callers see the inner exception
            // unchanged.
            throw;
        }
    }
    public LeaderPositionParameters GetGlobalPositionsTransformingWholeLeader(ILeaderBase leader, in TransformationMatrixStruct boundInstanceTransformation, in TransformationMatrixStruct worldTransformation,
        in TransformationMatrixStruct cameraTransformation) {
        string methodName = "Galmeria.ModelRepository.CommonFamilyHelpers.Leaders.ConcurrentLeaderTransformationHelper.GetGlobalPositionsTransformingWholeLeader";
        var args = new System.Text.StringBuilder();
        args.Append($"Galmeria.ModelsRepository.BasicData.Leaders.ILeaderBase leader = {leader} ");
        args.Append($"Galmeria.Common.ValueObjects.Common.TransformationMatrixStruct boundInstanceTransformation = {boundInstanceTransformation} ");
        args.Append($"Galmeria.Common.ValueObjects.Common.TransformationMatrixStruct worldTransformation = {worldTransformation} ");
        args.Append($"Galmeria.Common.ValueObjects.Common.TransformationMatrixStruct cameraTransformation = {cameraTransformation} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
        System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try {
            // Same pattern as above, routed to the provider view of the wrapped object.
            LeaderPositionParameters returnValue = __item0.GetGlobalPositionsTransformingWholeLeader(leader, boundInstanceTransformation, worldTransformation, cameraTransformation);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
            return returnValue;
        } catch (Exception ex) {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }
    public LeaderFamilyPositionProperties ConvertGlobalLeaderPositionsToPositionsProperties(LeaderPositionBindingKind leaderPositionBindingKind, in LeaderPositionParameters globalPositionParameters,
        in TransformationMatrixStruct boundInstanceTransformation, in TransformationMatrixStruct cameraTransformation) {
        string methodName = "Galmeria.ModelRepository.CommonFamilyHelpers.Leaders.ConcurrentLeaderTransformationHelper.ConvertGlobalLeaderPositionsToPositionsProperties";
        var args = new System.Text.StringBuilder();
        args.Append(
            $"Galmeria.ModelsRepository.BasicData.Leaders.Enums.LeaderPositionBindingKind leaderPositionBindingKind = {leaderPositionBindingKind} ");
        args.Append($"Galmeria.ModelsRepository.BasicData.LeaderPositionParameters globalPositionParameters = {globalPositionParameters} ");
        args.Append($"Galmeria.Common.ValueObjects.Common.TransformationMatrixStruct boundInstanceTransformation = {boundInstanceTransformation} ");
        args.Append($"Galmeria.Common.ValueObjects.Common.TransformationMatrixStruct cameraTransformation = {cameraTransformation} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
        System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try {
            LeaderFamilyPositionProperties returnValue =
                __item1.ConvertGlobalLeaderPositionsToPositionsProperties(leaderPositionBindingKind, globalPositionParameters, boundInstanceTransformation, cameraTransformation);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
            return returnValue;
        } catch (Exception ex) {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }

    /// <summary>
    /// Explicit members forward to the public logging methods, so a call made through either
    /// interface is logged once.
    /// </summary>
    LeaderFamilyPositionProperties IConcurrentLeaderTransformationHelper.ConvertGlobalLeaderPositionsToPositionsProperties(LeaderPositionBindingKind leaderPositionBindingKind,
        in LeaderPositionParameters globalPositionParameters, in TransformationMatrixStruct boundInstanceTransformation, in TransformationMatrixStruct cameraTransformation) {
        return ConvertGlobalLeaderPositionsToPositionsProperties(leaderPositionBindingKind, in globalPositionParameters, in boundInstanceTransformation, in cameraTransformation);
    }

    LeaderPositionParameters IConcurrentLeaderGlobalPositionProvider.GetGlobalPositionsTransformingOnlyUnbound(ILeaderBase leader, in TransformationMatrixStruct boundInstanceTransformation,
        in TransformationMatrixStruct worldTransformation, in TransformationMatrixStruct cameraTransformation) {
        return GetGlobalPositionsTransformingOnlyUnbound(leader, in boundInstanceTransformation, in worldTransformation, in cameraTransformation);
    }

    LeaderPositionParameters IConcurrentLeaderGlobalPositionProvider.GetGlobalPositionsTransformingWholeLeader(ILeaderBase leader, in TransformationMatrixStruct boundInstanceTransformation,
        in TransformationMatrixStruct worldTransformation, in TransformationMatrixStruct cameraTransformation) {
        return GetGlobalPositionsTransformingWholeLeader(leader, in boundInstanceTransformation, in worldTransformation, in cameraTransformation);
    }
}

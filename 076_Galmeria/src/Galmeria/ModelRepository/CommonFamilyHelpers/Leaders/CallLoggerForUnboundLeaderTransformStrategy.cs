/*
 * Wraps a leader transform strategy and logs each call to it. The inputs are formatted into one
 * string and logged at debug level, the inner call is timed with a stopwatch, and the result is
 * logged with the elapsed milliseconds. An exception is logged as a warning and rethrown
 * unchanged. The LeaderPositionBindingKind getter is logged the same way with an empty argument
 * string. The explicit interface members forward to the public logging methods, so callers holding
 * the interface also go through the log.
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

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForUnboundLeaderTransformStrategy : ILeaderTransformStrategy {
    /// <summary>
    /// The wrapped strategy; every call is forwarded to it and nothing is cached.
    /// </summary>
    private readonly ILeaderTransformStrategy __item0;
    private readonly ILogger _logger;

    /// <summary>
    /// Both arguments are required, and either being null throws before any field is set.
    /// </summary>
    internal CallLoggerForUnboundLeaderTransformStrategy(ILeaderTransformStrategy __value, ILogger logger) {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        __item0 = __value;
    }

    public LeaderPositionParameters GetGlobalLeaderPositions(ILeaderBase leader, in TransformationMatrixStruct boundInstanceTransformation, in TransformationMatrixStruct worldTransformation,
        in TransformationMatrixStruct cameraTransformation) {
        string methodName = "Galmeria.ModelRepository.CommonFamilyHelpers.Leaders.UnboundLeaderTransformStrategy.GetGlobalLeaderPositions";
        // Arguments are formatted on each call before the logger is reached, even when debug
        // output would be dropped.
        var args = new System.Text.StringBuilder();
        args.Append($"Galmeria.ModelsRepository.BasicData.Leaders.ILeaderBase leader = {leader} ");
        args.Append($"Galmeria.Common.ValueObjects.Common.TransformationMatrixStruct boundInstanceTransformation = {boundInstanceTransformation} ");
        args.Append($"Galmeria.Common.ValueObjects.Common.TransformationMatrixStruct worldTransformation = {worldTransformation} ");
        args.Append($"Galmeria.Common.ValueObjects.Common.TransformationMatrixStruct cameraTransformation = {cameraTransformation} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
        // Timing starts after formatting and logging, so it measures only the inner call.
        System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try {
            LeaderPositionParameters returnValue = __item0.GetGlobalLeaderPositions(leader, boundInstanceTransformation, worldTransformation, cameraTransformation);
            stopwatch.Stop();
            // Elapsed milliseconds are logged only on success.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
            return returnValue;
        } catch (Exception ex) {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            // The bare throw keeps the original stack trace.
            throw;
        }
    }
    public LeaderFamilyPositionProperties ConvertGlobalLeaderPositionsToPositionsProperties(in LeaderPositionParameters globalPositionParameters,
        in TransformationMatrixStruct boundInstanceTransformation, in TransformationMatrixStruct cameraTransformation) {
        string methodName = "Galmeria.ModelRepository.CommonFamilyHelpers.Leaders.UnboundLeaderTransformStrategy.ConvertGlobalLeaderPositionsToPositionsProperties";
        var args = new System.Text.StringBuilder();
        args.Append($"Galmeria.ModelsRepository.BasicData.LeaderPositionParameters globalPositionParameters = {globalPositionParameters} ");
        args.Append($"Galmeria.Common.ValueObjects.Common.TransformationMatrixStruct boundInstanceTransformation = {boundInstanceTransformation} ");
        args.Append($"Galmeria.Common.ValueObjects.Common.TransformationMatrixStruct cameraTransformation = {cameraTransformation} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
        System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try {
            LeaderFamilyPositionProperties returnValue =
                __item0.ConvertGlobalLeaderPositionsToPositionsProperties(globalPositionParameters, boundInstanceTransformation, cameraTransformation);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
            return returnValue;
        } catch (Exception ex) {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }
    public LeaderPositionBindingKind LeaderPositionBindingKind {
        get {
            string methodName = "Galmeria.ModelRepository.CommonFamilyHelpers.Leaders.UnboundLeaderTransformStrategy.get_LeaderPositionBindingKind";
            // The getter has no arguments, so the logged argument string is empty.
            var args = new System.Text.StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
            System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try {
                // The property is read from the inner strategy each time, so every read produces
                // two debug entries.
                LeaderPositionBindingKind returnValue = __item0.LeaderPositionBindingKind;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
                return returnValue;
            } catch (Exception ex) {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
    }

    /// <summary>
    /// Explicit interface members route to the public methods above, so calls through the interface
    /// are logged once.
    /// </summary>
    LeaderPositionParameters ILeaderTransformStrategy.GetGlobalLeaderPositions(ILeaderBase leader, in TransformationMatrixStruct boundInstanceTransformation,
        in TransformationMatrixStruct worldTransformation, in TransformationMatrixStruct cameraTransformation) {
        return GetGlobalLeaderPositions(leader, in boundInstanceTransformation, in worldTransformation, in cameraTransformation);
    }

    LeaderFamilyPositionProperties ILeaderTransformStrategy.ConvertGlobalLeaderPositionsToPositionsProperties(in LeaderPositionParameters globalPositionParameters,
        in TransformationMatrixStruct boundInstanceTransformation, in TransformationMatrixStruct cameraTransformation) {
        return ConvertGlobalLeaderPositionsToPositionsProperties(in globalPositionParameters, in boundInstanceTransformation, in cameraTransformation);
    }
}

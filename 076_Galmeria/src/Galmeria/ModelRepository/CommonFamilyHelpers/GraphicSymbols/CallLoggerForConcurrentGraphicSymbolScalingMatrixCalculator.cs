/*
 * Logs every call to a wrapped scaling matrix calculator. For each of its three operations, the
 * arguments are written at Debug and the Stopwatch times only the inner call. The result and
 * elapsed milliseconds are then written at Debug. On an exception, the error is written at Warning
 * and rethrown. The wrapped calculator and the logger are set once by the internal constructor.
 * TryMatchConnectionPoints also has an explicit interface implementation that forwards to the
 * public logging method, so a call through the interface is logged once. The two Calculate
 * overloads implement the interface implicitly.
 */
namespace Galmeria.ModelRepository.CommonFamilyHelpers.GraphicSymbols;

using System;
using System.Text;
using Interceptors;
using Guard;
using Galmeria.Common.Logging;

/// <summary>
/// Tells the debugger to step through this class's code rather than stop in it.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
[InterceptorProxyClass]
public sealed class CallLoggerForConcurrentGraphicSymbolScalingMatrixCalculator
    : IConcurrentGraphicSymbolScalingMatrixCalculator
{
    /// <summary>
    /// The wrapped calculator that every public method forwards to.
    /// </summary>
    private readonly IConcurrentGraphicSymbolScalingMatrixCalculator __value;

    private readonly ILogger _logger;

    /// <summary>
    /// The constructor is internal, so only this assembly can build the proxy; the guards check
    /// both arguments before any field is set.
    /// </summary>
    internal CallLoggerForConcurrentGraphicSymbolScalingMatrixCalculator(IConcurrentGraphicSymbolScalingMatrixCalculator __value, ILogger logger)
    {
        ThrowIf.Argument.IsNull(__value);
        ThrowIf.Argument.IsNull(logger);

        this._logger = logger;

        this.__value = __value;
    }

    public Galmeria.Common.ValueObjects.Common.TransformationMatrix Calculate(Galmeria.Common.ValueObjects.Common.BoundingBox3D graphicSymbolBoundBox, Galmeria.Common.ValueObjects.Common.BoundingBox3D nestedBoundBox)
    {
        // Both Calculate overloads log under this same name, so the Arguments text (two boxes
        // versus dwgScale) is what tells their entries apart.
        const string __methodName = "Galmeria.ModelRepository.CommonFamilyHelpers.GraphicSymbols.ConcurrentGraphicSymbolScalingMatrixCalculator.Calculate";
        var __logArguments = new System.Text.StringBuilder();
        __logArguments.Append($"Galmeria.Common.ValueObjects.Common.BoundingBox3D graphicSymbolBoundBox = {graphicSymbolBoundBox} ");
        __logArguments.Append($"Galmeria.Common.ValueObjects.Common.BoundingBox3D nestedBoundBox = {nestedBoundBox} ");
        this._logger.Debug(
            "{MethodName} is called {Arguments}",
            __methodName,
            __logArguments.ToString());

        // Started after the entry log is written, so the time spent formatting arguments is not
        // counted.
        var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var __result = this.__value.Calculate(graphicSymbolBoundBox, nestedBoundBox);
            __stopwatch.Stop();

            this._logger.Debug(
                "{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                __methodName,
                __result,
                __stopwatch.ElapsedMilliseconds);

            return __result;
        }
        catch (Exception __exception)
        {
            this._logger.Warning(
                "{MethodName} throws {@Exception}",
                __methodName,
                __exception);

            throw;
        }
    }

    /// <summary>
    /// Returns the struct matrix type, unlike the bounding-box overload. dwgScale is formatted with
    /// the current culture, so 0.5 may be logged as 0,5.
    /// </summary>
    public Galmeria.Common.ValueObjects.Common.TransformationMatrixStruct Calculate(double dwgScale)
    {
        const string __methodName = "Galmeria.ModelRepository.CommonFamilyHelpers.GraphicSymbols.ConcurrentGraphicSymbolScalingMatrixCalculator.Calculate";
        var __logArguments = new System.Text.StringBuilder();
        __logArguments.Append($"double dwgScale = {dwgScale} ");
        this._logger.Debug(
            "{MethodName} is called {Arguments}",
            __methodName,
            __logArguments.ToString());

        var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var __result = this.__value.Calculate(dwgScale);
            __stopwatch.Stop();

            this._logger.Debug(
                "{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                __methodName,
                __result,
                __stopwatch.ElapsedMilliseconds);

            return __result;
        }
        catch (Exception __exception)
        {
            this._logger.Warning(
                "{MethodName} throws {@Exception}",
                __methodName,
                __exception);

            // Rethrows the same exception with its stack trace intact, after the Warning entry.
            throw;
        }
    }

    /// <summary>
    /// Only the four inputs are logged, and the return log shows only the boolean.
    /// targetBoundingBox and transformationMatrixOfUnitSquare never appear in the log, whether the
    /// result is true or false.
    /// </summary>
    public bool TryMatchConnectionPoints(Galmeria.Common.ValueObjects.Common.TransformationMatrix position1, Galmeria.Common.ValueObjects.Common.TransformationMatrix position2, in Galmeria.ModelsRepository.BasicData.ConnectionPointParameters connectionPoint1, in Galmeria.ModelsRepository.BasicData.ConnectionPointParameters connectionPoint2, out Galmeria.Common.ValueObjects.Common.BoundingBox3D targetBoundingBox, [System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)]out Galmeria.Common.ValueObjects.Common.TransformationMatrix transformationMatrixOfUnitSquare)
    {
        const string __methodName = "Galmeria.ModelRepository.CommonFamilyHelpers.GraphicSymbols.ConcurrentGraphicSymbolScalingMatrixCalculator.TryMatchConnectionPoints";
        var __logArguments = new System.Text.StringBuilder();
        __logArguments.Append($"Galmeria.Common.ValueObjects.Common.TransformationMatrix position1 = {position1} ");
        __logArguments.Append($"Galmeria.Common.ValueObjects.Common.TransformationMatrix position2 = {position2} ");
        __logArguments.Append($"Galmeria.ModelsRepository.BasicData.ConnectionPointParameters connectionPoint1 = {connectionPoint1} ");
        __logArguments.Append($"Galmeria.ModelsRepository.BasicData.ConnectionPointParameters connectionPoint2 = {connectionPoint2} ");
        this._logger.Debug(
            "{MethodName} is called {Arguments}",
            __methodName,
            __logArguments.ToString());

        var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // Positions are passed by value and connection points by in reference, matching the
            // interface; the wrapped call writes the out arguments directly.
            var __result = this.__value.TryMatchConnectionPoints(position1, position2, in connectionPoint1, in connectionPoint2, out targetBoundingBox, out transformationMatrixOfUnitSquare);
            __stopwatch.Stop();

            this._logger.Debug(
                "{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                __methodName,
                __result,
                __stopwatch.ElapsedMilliseconds);

            return __result;
        }
        catch (Exception __exception)
        {
            this._logger.Warning(
                "{MethodName} throws {@Exception}",
                __methodName,
                __exception);

            throw;
        }
    }

    /// <summary>
    /// Interface calls land here and are routed to the public method above, which does the logging,
    /// so no second log entry is written.
    /// </summary>
    bool IConcurrentGraphicSymbolScalingMatrixCalculator.TryMatchConnectionPoints(Galmeria.Common.ValueObjects.Common.TransformationMatrix position1, Galmeria.Common.ValueObjects.Common.TransformationMatrix position2, in Galmeria.ModelsRepository.BasicData.ConnectionPointParameters connectionPoint1, in Galmeria.ModelsRepository.BasicData.ConnectionPointParameters connectionPoint2, out Galmeria.Common.ValueObjects.Common.BoundingBox3D targetBoundingBox, out Galmeria.Common.ValueObjects.Common.TransformationMatrix transformationMatrixOfUnitSquare)
    {
        return TryMatchConnectionPoints(position1, position2, in connectionPoint1, in connectionPoint2, out targetBoundingBox, out transformationMatrixOfUnitSquare);
    }
}

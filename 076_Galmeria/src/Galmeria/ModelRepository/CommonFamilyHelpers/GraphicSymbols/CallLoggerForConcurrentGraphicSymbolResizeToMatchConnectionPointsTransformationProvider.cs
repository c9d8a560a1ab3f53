/*
 * Logs each TryGetConnectionPointsCenterTransformation call on a wrapped provider. The connection
 * point list is logged at Debug on entry. On return, the boolean result and elapsed milliseconds
 * are logged at Debug. Any exception is logged at Warning and then rethrown. The out bounding box
 * and center matrix are filled directly by the wrapped call and are never logged. The public
 * method implements the interface itself, with no explicit forwarding method.
 */
namespace Galmeria.ModelRepository.CommonFamilyHelpers.GraphicSymbols;

using System;
using System.Text;
using Interceptors;
using Guard;
using Galmeria.Common.Logging;

[System.Diagnostics.DebuggerStepThrough]
[InterceptorProxyClass]
public sealed class CallLoggerForConcurrentGraphicSymbolResizeToMatchConnectionPointsTransformationProvider
    : IConcurrentGraphicSymbolResizeToMatchConnectionPointsTransformationProvider
{
    private readonly IConcurrentGraphicSymbolResizeToMatchConnectionPointsTransformationProvider __value;

    private readonly ILogger _logger;

    internal CallLoggerForConcurrentGraphicSymbolResizeToMatchConnectionPointsTransformationProvider(IConcurrentGraphicSymbolResizeToMatchConnectionPointsTransformationProvider __value, ILogger logger)
    {
        // Both dependencies are checked for null before either is stored.
        ThrowIf.Argument.IsNull(__value);
        ThrowIf.Argument.IsNull(logger);

        this._logger = logger;

        this.__value = __value;
    }

    public bool TryGetConnectionPointsCenterTransformation(global::System.Collections.Generic.IReadOnlyList<Galmeria.ModelRepository.CommonFamilyHelpers.GraphicSymbols.ConnectionPointWithPosition> productInstanceConnectionPoints, out Galmeria.Common.ValueObjects.Common.BoundingBox3D targetBoundingBox, [System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)]out Galmeria.Common.ValueObjects.Common.TransformationMatrix transformationMatrixOfCenter)
    {
        const string __methodName = "Galmeria.ModelRepository.CommonFamilyHelpers.GraphicSymbols.ConcurrentGraphicSymbolResizeToMatchConnectionPointsTransformationProvider.TryGetConnectionPointsCenterTransformation";
        var __logArguments = new System.Text.StringBuilder();
        // The list is logged through its own string conversion; the out parameters are left out
        // because they hold no value at entry.
        __logArguments.Append($"System.Collections.Generic.IReadOnlyList<Galmeria.ModelRepository.CommonFamilyHelpers.GraphicSymbols.ConnectionPointWithPosition> productInstanceConnectionPoints = {productInstanceConnectionPoints} ");
        this._logger.Debug(
            "{MethodName} is called {Arguments}",
            __methodName,
            __logArguments.ToString());

        var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // The out values are assigned only by the inner call, so if it throws they never reach
            // the caller.
            var __result = this.__value.TryGetConnectionPointsCenterTransformation(productInstanceConnectionPoints, out targetBoundingBox, out transformationMatrixOfCenter);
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
}

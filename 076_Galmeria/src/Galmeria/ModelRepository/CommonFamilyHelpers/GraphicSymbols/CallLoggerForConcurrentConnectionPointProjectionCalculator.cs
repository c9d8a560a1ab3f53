/*
 * Wraps another projection calculator and logs each GetProjectionLengthAtAngle call. The arguments
 * are logged at Debug before the call is forwarded. On return, the result and elapsed milliseconds
 * are logged at Debug. Any exception is logged at Warning and then rethrown unchanged. The wrapped
 * instance and the logger are set once in the internal constructor. Calls made through the
 * interface go through the explicit implementation to the same logging method.
 */
namespace Galmeria.ModelRepository.CommonFamilyHelpers.GraphicSymbols;

using System;
using System.Text;
using Interceptors;
using Guard;
using Galmeria.Common.Logging;

[System.Diagnostics.DebuggerStepThrough]
[InterceptorProxyClass]
public sealed class CallLoggerForConcurrentConnectionPointProjectionCalculator
    : IConcurrentConnectionPointProjectionCalculator
{
    private readonly IConcurrentConnectionPointProjectionCalculator __value;

    private readonly ILogger _logger;

    internal CallLoggerForConcurrentConnectionPointProjectionCalculator(IConcurrentConnectionPointProjectionCalculator __value, ILogger logger)
    {
        ThrowIf.Argument.IsNull(__value);
        ThrowIf.Argument.IsNull(logger);

        this._logger = logger;

        this.__value = __value;

    }

    public Galmeria.Common.ValueObjects.Common.Length GetProjectionLengthAtAngle(in Galmeria.ModelsRepository.BasicData.ConnectionPointParameters pointParameters, Galmeria.Common.ValueObjects.Common.Angle angle)
    {
        // The logged name is the wrapped implementation's full method name, without the
        // CallLoggerFor prefix.
        const string __methodName = "Galmeria.ModelRepository.CommonFamilyHelpers.GraphicSymbols.ConcurrentConnectionPointProjectionCalculator.GetProjectionLengthAtAngle";
        var __logArguments = new System.Text.StringBuilder();
        __logArguments.Append($"Galmeria.ModelsRepository.BasicData.ConnectionPointParameters pointParameters = {pointParameters} ");
        __logArguments.Append($"Galmeria.Common.ValueObjects.Common.Angle angle = {angle} ");
        this._logger.Debug(
            "{MethodName} is called {Arguments}",
            __methodName,
            __logArguments.ToString());

        // Timing starts after the entry log and stops before the return log, so only the inner
        // call is measured; when the call throws, no elapsed time is logged.
        var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var __result = this.__value.GetProjectionLengthAtAngle(in pointParameters, angle);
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

            // A bare throw keeps the original stack trace for the caller.
            throw;
        }
    }

    Galmeria.Common.ValueObjects.Common.Length IConcurrentConnectionPointProjectionCalculator.GetProjectionLengthAtAngle(in Galmeria.ModelsRepository.BasicData.ConnectionPointParameters pointParameters, Galmeria.Common.ValueObjects.Common.Angle angle)
    {
        return this.GetProjectionLengthAtAngle(in pointParameters, angle);
    }
}

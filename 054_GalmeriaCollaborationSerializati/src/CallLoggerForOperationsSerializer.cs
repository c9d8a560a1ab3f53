/*
 * Adds call logging around an operations serializer. DeserializeOperation and SerializeOperation
 * each log a debug entry with their arguments, then time the forwarded call with a Stopwatch. On
 * success they log the elapsed milliseconds, plus the returned Operation for deserialization. On
 * failure they log a warning with the exception and rethrow it. Unlike the branch, commit and
 * transaction decorators, the target is typed directly as IOperationsSerializer, so no cast is
 * needed and a single field holds it.
 */
using System.Diagnostics.CodeAnalysis;
using Galmeria.Collaboration.Core.Operations;
using Galmeria.Collaboration.Serialization;
using Galmeria.DataStream;
using Guard;
using Galmeria.Common.Logging;
using System.Diagnostics;
using System.Text;

namespace Galmeria.Collaboration.Serialization;

/// <summary>Logging decorator for <see cref="IOperationsSerializer"/>.</summary>
[System.Diagnostics.DebuggerStepThroughAttribute]
[global::Galmeria.Interceptors.InterceptorProxyClassAttribute]
internal sealed class CallLoggerForOperationsSerializer: IOperationsSerializer
{
    /// <summary>Constructor.</summary>
    /// <param name="__value">Object to decorate.</param>
    /// <param name="logger">A logger to write logs to.</param>
    /// <exception cref="ArgumentNullException">Parameter <paramref name="__value"/> is null.</exception>
    /// <exception cref="ArgumentNullException">Parameter <paramref name="logger"/> is null.</exception>
    internal CallLoggerForOperationsSerializer(global::Galmeria.Collaboration.Serialization.IOperationsSerializer __value, global::Galmeria.Common.Logging.ILogger logger)
    {
        // The guards run first, so a null target or logger fails here rather than at the first
        // logged call.
        global::Guard.ThrowIf.Argument.IsNull(__value);
        global::Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        __item0 = __value;
    }
    /// <inheritdoc/>
    public Operation DeserializeOperation(IDataStream dataStream)
    {
        var methodName = "Galmeria.Collaboration.Serialization.OperationsSerializer.DeserializeOperation";
        var stringBuilder = new StringBuilder();
        // The argument text is formatted on every call, before the logger decides whether to write
        // it, so the stream's ToString always runs.
        stringBuilder.Append($"Galmeria.DataStream.IDataStream dataStream = {dataStream} ");
        _logger.Debug(
            "{MethodName} is called {Arguments}",
            methodName,
            stringBuilder.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            // Any exception the target throws while reading is caught below, logged as a warning,
            // and rethrown.
            var result = __item0.DeserializeOperation(dataStream);
            stopwatch.Stop();
            _logger.Debug(
                "{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                methodName,
                result,
                stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            _logger.Warning(
                "{MethodName} throws {@Exception}",
                methodName,
                exception);
            throw;
        }
    }
    /// <inheritdoc/>
    public void SerializeOperation(Operation operation, IDataStream dataStream)
    {
        var methodName = "Galmeria.Collaboration.Serialization.OperationsSerializer.SerializeOperation";
        var stringBuilder = new StringBuilder();
        // Arguments are listed in the method's own order, operation first and then the stream.
        stringBuilder.Append($"Galmeria.Collaboration.Core.Operations.Operation operation = {operation} ");
        stringBuilder.Append($"Galmeria.DataStream.IDataStream dataStream = {dataStream} ");
        _logger.Debug(
            "{MethodName} is called {Arguments}",
            methodName,
            stringBuilder.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            __item0.SerializeOperation(operation, dataStream);
            stopwatch.Stop();
            _logger.Debug(
                "{MethodName} returns for {ElapsedTime} ms",
                methodName,
                stopwatch.ElapsedMilliseconds);
        }
        catch (Exception exception)
        {
            _logger.Warning(
                "{MethodName} throws {@Exception}",
                methodName,
                exception);
            // The bare throw preserves the original stack trace. The stopwatch is abandoned and no
            // timing is logged on this path.
            throw;
        }
    }

    /// <summary>Object to decorate.</summary>
    private readonly global::Galmeria.Collaboration.Serialization.IOperationsSerializer __item0;
    /// <summary>Logger to log calls to.</summary>
    private readonly global::Galmeria.Common.Logging.ILogger _logger;
}

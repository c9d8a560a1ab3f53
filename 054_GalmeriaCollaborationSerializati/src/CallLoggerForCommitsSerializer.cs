/*
 * Decorates a commit serializer with call logging. Before each Serialize or Deserialize it logs
 * the method name and argument values at debug level. After a successful call it logs the elapsed
 * milliseconds, plus the returned Commit for Deserialize. On failure it logs a warning carrying
 * the exception and rethrows it. The wrapped object arrives as object and is cast to
 * ICommitsSerializer and ISerializer<Commit>, and both methods forward to the ISerializer<Commit>
 * view.
 */
using Galmeria.Collaboration.Serialization;
using Galmeria.Collaboration.VCS;
using Galmeria.DataStream;
using Guard;
using Galmeria.Common.Logging;
using System.Diagnostics;
using System.Text;

namespace Galmeria.Collaboration.Serialization;

/// <summary>Logging decorator for <see cref="ICommitsSerializer"/>.</summary>
[System.Diagnostics.DebuggerStepThroughAttribute]
[global::Galmeria.Interceptors.InterceptorProxyClassAttribute]
internal sealed class CallLoggerForCommitsSerializer: ICommitsSerializer
{
    /// <summary>Constructor.</summary>
    /// <param name="__value">Object to decorate.</param>
    /// <param name="logger">A logger to write logs to.</param>
    /// <exception cref="ArgumentNullException">Parameter <paramref name="__value"/> is null.</exception>
    /// <exception cref="ArgumentNullException">Parameter <paramref name="logger"/> is null.</exception>
    internal CallLoggerForCommitsSerializer(object __value, global::Galmeria.Common.Logging.ILogger logger)
    {
        // The null checks come before the casts because a cast of null would silently store null.
        // A non-null target missing either interface fails with InvalidCastException during
        // construction.
        global::Guard.ThrowIf.Argument.IsNull(__value);
        global::Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        __item0 = (global::Galmeria.Collaboration.Serialization.ICommitsSerializer)__value;
        __item1 = (global::Galmeria.Collaboration.Serialization.ISerializer<global::Galmeria.Collaboration.VCS.Commit>)__value;
    }
    /// <inheritdoc/>
    public void Serialize(IDataStream dataStream, Commit data)
    {
        // The logged method name is a fixed string naming CommitsSerializer, whatever concrete
        // type was passed to the constructor.
        var methodName = "Galmeria.Collaboration.Serialization.CommitsSerializer.Serialize";
        var stringBuilder = new StringBuilder();
        // The argument text is assembled eagerly, calling ToString on the stream and the commit on
        // every call regardless of the log level.
        stringBuilder.Append($"Galmeria.DataStream.IDataStream dataStream = {dataStream} ");
        stringBuilder.Append($"Galmeria.Collaboration.VCS.Commit data = {data} ");
        _logger.Debug(
            "{MethodName} is called {Arguments}",
            methodName,
            stringBuilder.ToString());
        // Only the forwarded call is timed, because the stopwatch starts after the entry log and
        // stops before the exit log.
        var stopwatch = Stopwatch.StartNew();
        try
        {
            __item1.Serialize(dataStream, data);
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
            // Rethrowing with throw keeps the original stack trace. No elapsed time is logged when
            // the call fails.
            throw;
        }
    }
    /// <inheritdoc/>
    public Commit Deserialize(IDataStream dataStream)
    {
        var methodName = "Galmeria.Collaboration.Serialization.CommitsSerializer.Deserialize";
        var stringBuilder = new StringBuilder();
        stringBuilder.Append($"Galmeria.DataStream.IDataStream dataStream = {dataStream} ");
        _logger.Debug(
            "{MethodName} is called {Arguments}",
            methodName,
            stringBuilder.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            // A successful result is passed to the logger as a template argument and then returned
            // as is.
            var result = __item1.Deserialize(dataStream);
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

    /// <summary>Object to decorate.</summary>
    private readonly global::Galmeria.Collaboration.Serialization.ICommitsSerializer __item0;
    /// <summary>Object to decorate.</summary>
    private readonly global::Galmeria.Collaboration.Serialization.ISerializer<global::Galmeria.Collaboration.VCS.Commit> __item1;
    /// <summary>Logger to log calls to.</summary>
    private readonly global::Galmeria.Common.Logging.ILogger _logger;
}

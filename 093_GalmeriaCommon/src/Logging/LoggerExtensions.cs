/*
 * Lets callers name the level as a method, such as Debug or Error, instead of passing a
 * LogEventLevel. Each method fixes the level and forwards the message, or the template and its
 * arguments, unchanged to the matching ILogger.Log overload. The five groups cover Debug through
 * Fatal, and Verbose events still go through Log directly. Every group has the same five shapes,
 * so a change to one group's overloads should be repeated in the other four to keep them in step.
 */
namespace Galmeria.Common.Logging;

/// <summary>
/// The level methods of <see cref="ILogger"/> as static (extension) methods, for callers that name them
/// as <c>LoggerExtensions.Debug(logger, ...)</c>.
/// </summary>
public static class LoggerExtensions
{
    /// <summary>
    /// A lone message goes to the single-string Log overload, so a call with only text builds no
    /// argument array. Whether braces in that text are read as holes is up to the ILogger
    /// implementation.
    /// </summary>
    public static void Debug(this ILogger logger, string message) => logger.Log(LogEventLevel.Debug, message);
    /// <summary>
    /// The one-, two- and three-argument generic overloads keep value-type arguments unboxed and
    /// build no array. C# prefers them to the params overload whenever the argument count matches,
    /// because the generic parameter takes each argument by identity instead of converting it to
    /// object.
    /// </summary>
    public static void Debug<T>(this ILogger logger, string format, T parameter) => logger.Log(LogEventLevel.Debug, format, parameter);
    public static void Debug<T1, T2>(this ILogger logger, string format, T1 parameter1, T2 parameter2) => logger.Log(LogEventLevel.Debug, format, parameter1, parameter2);
    public static void Debug<T1, T2, T3>(this ILogger logger, string format, T1 parameter1, T2 parameter2, T3 parameter3) => logger.Log(LogEventLevel.Debug, format, parameter1, parameter2, parameter3);
    /// <summary>
    /// Four or more arguments, or an explicit object array, end up here. The array is handed on as
    /// the params array itself, not wrapped as a single argument, because the non-generic params
    /// overload of Log wins over Log&lt;T&gt; with T as object[].
    /// </summary>
    public static void Debug(this ILogger logger, string format, params object[] parameters) => logger.Log(LogEventLevel.Debug, format, parameters);

    public static void Information(this ILogger logger, string message) => logger.Log(LogEventLevel.Information, message);
    public static void Information<T>(this ILogger logger, string format, T parameter) => logger.Log(LogEventLevel.Information, format, parameter);
    public static void Information<T1, T2>(this ILogger logger, string format, T1 parameter1, T2 parameter2) => logger.Log(LogEventLevel.Information, format, parameter1, parameter2);
    public static void Information<T1, T2, T3>(this ILogger logger, string format, T1 parameter1, T2 parameter2, T3 parameter3) => logger.Log(LogEventLevel.Information, format, parameter1, parameter2, parameter3);
    public static void Information(this ILogger logger, string format, params object[] parameters) => logger.Log(LogEventLevel.Information, format, parameters);

    public static void Warning(this ILogger logger, string message) => logger.Log(LogEventLevel.Warning, message);
    public static void Warning<T>(this ILogger logger, string format, T parameter) => logger.Log(LogEventLevel.Warning, format, parameter);
    public static void Warning<T1, T2>(this ILogger logger, string format, T1 parameter1, T2 parameter2) => logger.Log(LogEventLevel.Warning, format, parameter1, parameter2);
    public static void Warning<T1, T2, T3>(this ILogger logger, string format, T1 parameter1, T2 parameter2, T3 parameter3) => logger.Log(LogEventLevel.Warning, format, parameter1, parameter2, parameter3);
    public static void Warning(this ILogger logger, string format, params object[] parameters) => logger.Log(LogEventLevel.Warning, format, parameters);

    public static void Error(this ILogger logger, string message) => logger.Log(LogEventLevel.Error, message);
    public static void Error<T>(this ILogger logger, string format, T parameter) => logger.Log(LogEventLevel.Error, format, parameter);
    public static void Error<T1, T2>(this ILogger logger, string format, T1 parameter1, T2 parameter2) => logger.Log(LogEventLevel.Error, format, parameter1, parameter2);
    public static void Error<T1, T2, T3>(this ILogger logger, string format, T1 parameter1, T2 parameter2, T3 parameter3) => logger.Log(LogEventLevel.Error, format, parameter1, parameter2, parameter3);
    public static void Error(this ILogger logger, string format, params object[] parameters) => logger.Log(LogEventLevel.Error, format, parameters);

    public static void Fatal(this ILogger logger, string message) => logger.Log(LogEventLevel.Fatal, message);
    public static void Fatal<T>(this ILogger logger, string format, T parameter) => logger.Log(LogEventLevel.Fatal, format, parameter);
    public static void Fatal<T1, T2>(this ILogger logger, string format, T1 parameter1, T2 parameter2) => logger.Log(LogEventLevel.Fatal, format, parameter1, parameter2);
    public static void Fatal<T1, T2, T3>(this ILogger logger, string format, T1 parameter1, T2 parameter2, T3 parameter3) => logger.Log(LogEventLevel.Fatal, format, parameter1, parameter2, parameter3);
    public static void Fatal(this ILogger logger, string format, params object[] parameters) => logger.Log(LogEventLevel.Fatal, format, parameters);
}

/*
 * Declares logging by level: an implementation writes the Log overloads that take an explicit
 * LogEventLevel, and each level method picks the overload with the same parameter shape. One to
 * three template parameters travel as generic arguments; more go through the params object[]
 * overload.
 */
namespace Galmeria.Common.Logging;

/// <summary>
/// The platform's logger. Formats are Serilog message templates (<c>{MethodName}</c>, <c>{@Exception}</c>).
/// Implementations write the five <c>Log</c> overloads; the level methods below hand on to them.
/// </summary>
public interface ILogger
{
    void Log(LogEventLevel level, string message);
    /// <summary>
    /// Value-type parameters reach the implementation without being boxed into an object array;
    /// whether they are boxed later is up to the implementation.
    /// </summary>
    void Log<T>(LogEventLevel level, string format, T parameter);
    void Log<T1, T2>(LogEventLevel level, string format, T1 parameter1, T2 parameter2);
    void Log<T1, T2, T3>(LogEventLevel level, string format, T1 parameter1, T2 parameter2, T3 parameter3);
    /// <summary>
    /// Also chosen for four or more parameters, so value types are boxed into the array created at
    /// each call.
    /// </summary>
    void Log(LogEventLevel level, string format, params object[] parameters);

    /// <summary>
    /// These default members are reachable only through an ILogger reference, not through a
    /// variable of the implementing class, unless the class declares them itself. A class that does
    /// declare one replaces the forwarding for that method.
    /// </summary>
    void Debug(string message) => Log(LogEventLevel.Debug, message);
    /// <summary>
    /// Overload resolution prefers this generic form over the params form for a single argument, so
    /// Debug("{Count}", 5) calls Log&lt;int&gt;.
    /// </summary>
    void Debug<T>(string format, T parameter) => Log(LogEventLevel.Debug, format, parameter);
    void Debug<T1, T2>(string format, T1 parameter1, T2 parameter2) => Log(LogEventLevel.Debug, format, parameter1, parameter2);
    void Debug<T1, T2, T3>(string format, T1 parameter1, T2 parameter2, T3 parameter3) => Log(LogEventLevel.Debug, format, parameter1, parameter2, parameter3);
    void Debug(string format, params object[] parameters) => Log(LogEventLevel.Debug, format, parameters);

    void Information(string message) => Log(LogEventLevel.Information, message);
    void Information<T>(string format, T parameter) => Log(LogEventLevel.Information, format, parameter);
    void Information<T1, T2>(string format, T1 parameter1, T2 parameter2) => Log(LogEventLevel.Information, format, parameter1, parameter2);
    void Information<T1, T2, T3>(string format, T1 parameter1, T2 parameter2, T3 parameter3) => Log(LogEventLevel.Information, format, parameter1, parameter2, parameter3);
    void Information(string format, params object[] parameters) => Log(LogEventLevel.Information, format, parameters);

    void Warning(string message) => Log(LogEventLevel.Warning, message);
    void Warning<T>(string format, T parameter) => Log(LogEventLevel.Warning, format, parameter);
    void Warning<T1, T2>(string format, T1 parameter1, T2 parameter2) => Log(LogEventLevel.Warning, format, parameter1, parameter2);
    void Warning<T1, T2, T3>(string format, T1 parameter1, T2 parameter2, T3 parameter3) => Log(LogEventLevel.Warning, format, parameter1, parameter2, parameter3);
    void Warning(string format, params object[] parameters) => Log(LogEventLevel.Warning, format, parameters);

    void Error(string message) => Log(LogEventLevel.Error, message);
    void Error<T>(string format, T parameter) => Log(LogEventLevel.Error, format, parameter);
    void Error<T1, T2>(string format, T1 parameter1, T2 parameter2) => Log(LogEventLevel.Error, format, parameter1, parameter2);
    void Error<T1, T2, T3>(string format, T1 parameter1, T2 parameter2, T3 parameter3) => Log(LogEventLevel.Error, format, parameter1, parameter2, parameter3);
    void Error(string format, params object[] parameters) => Log(LogEventLevel.Error, format, parameters);

    /// <summary>
    /// Fatal forwards like the others; the level alone marks its severity, and nothing here stops
    /// or alters the process.
    /// </summary>
    void Fatal(string message) => Log(LogEventLevel.Fatal, message);
    void Fatal<T>(string format, T parameter) => Log(LogEventLevel.Fatal, format, parameter);
    void Fatal<T1, T2>(string format, T1 parameter1, T2 parameter2) => Log(LogEventLevel.Fatal, format, parameter1, parameter2);
    void Fatal<T1, T2, T3>(string format, T1 parameter1, T2 parameter2, T3 parameter3) => Log(LogEventLevel.Fatal, format, parameter1, parameter2, parameter3);
    void Fatal(string format, params object[] parameters) => Log(LogEventLevel.Fatal, format, parameters);
}

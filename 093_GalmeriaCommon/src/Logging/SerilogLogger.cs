/*
 * Adapts the program's ILogger to a Serilog logger. Every Log overload converts the level with
 * ToSerilog and calls the Serilog Write overload with the same number of arguments, so templates
 * and values reach Serilog unchanged.
 */
namespace Galmeria.Common.Logging;

/// <summary>
/// <see cref="ILogger"/> handing every event on to a Serilog logger (templates are passed unchanged).
/// </summary>
public sealed class SerilogLogger : ILogger
{
    private readonly Serilog.ILogger _logger;

    public SerilogLogger(Serilog.ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
    }

    public void Log(LogEventLevel level, string message) => _logger.Write(ToSerilog(level), message);

    public void Log<T>(LogEventLevel level, string format, T parameter) => _logger.Write(ToSerilog(level), format, parameter);

    public void Log<T1, T2>(LogEventLevel level, string format, T1 parameter1, T2 parameter2)
        => _logger.Write(ToSerilog(level), format, parameter1, parameter2);

    public void Log<T1, T2, T3>(LogEventLevel level, string format, T1 parameter1, T2 parameter2, T3 parameter3)
        => _logger.Write(ToSerilog(level), format, parameter1, parameter2, parameter3);

    public void Log(LogEventLevel level, string format, params object[] parameters)
        => _logger.Write(ToSerilog(level), format, parameters);

    /// <summary>
    /// This is a plain numeric cast. Both enums run Verbose to Fatal as 0 to 5, so Warning (3)
    /// stays Warning (3). Reordering either enum breaks this mapping.
    /// </summary>
    private static Serilog.Events.LogEventLevel ToSerilog(LogEventLevel level) => (Serilog.Events.LogEventLevel)(int)level;
}

namespace Galmeria.Common.Logging;

/// <summary>
/// Severity of a log event; names and order are Serilog's.
/// </summary>
public enum LogEventLevel
{
    Verbose,
    Debug,
    Information,
    Warning,
    Error,
    Fatal
}

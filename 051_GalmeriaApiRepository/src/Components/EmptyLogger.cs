/*
 * Satisfies ILogger while discarding every message. No overload formats its text or reads its
 * arguments, so logging through it produces no output and costs no formatting work.
 */
using Galmeria.Common.Logging;
using System.Diagnostics.CodeAnalysis;

namespace Galmeria.Api.Repository.Components;

[ExcludeFromCodeCoverage]
internal sealed class EmptyLogger : ILogger
{
    #region ILogger impl
    
    public void Log(LogEventLevel level, string message) { }
    public void Log<T>(LogEventLevel level, string format, T parameter) { }
    public void Log<T1, T2>(LogEventLevel level, string format, T1 parameter1, T2 parameter2) { }
    public void Log<T1, T2, T3>(LogEventLevel level, string format, T1 parameter1, T2 parameter2, T3 parameter3) { }
    public void Log(LogEventLevel level, string format, params object[] parameters) { }
    
    #endregion
}

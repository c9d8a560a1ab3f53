using Galmeria.ModuleBase;

namespace Galmeria.Acad
{
    /// <summary>
    /// The module's log component (ToolwareModule.Log); messages go through ExceptionLogger.
    /// </summary>
    public class LogComponent : CwComponent
    {
    }
}

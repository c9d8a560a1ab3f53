using Galmeria.ModuleBase;

namespace Galmeria.Acad
{
    /// <summary>
    /// The module's text note service (ToolwareModule.TextNoteSrv); notes themselves go through
    /// the host's NoteService.
    /// </summary>
    public class AcadTextNoteMgr : CwComponent
    {
    }
}

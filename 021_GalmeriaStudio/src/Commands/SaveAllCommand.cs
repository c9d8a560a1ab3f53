/*
 * A solution-level command, enabled only while the studio's workspace is open, that saves
 * everything through Workspace.SaveAll.
 */
using Galmeria.Studio.Core;

namespace Galmeria.Studio.Commands
{
  public class SaveAllCommand : SolutionCommand
  {

    public override bool Enabled
    {
      get
      {
        return Core.Studio.Instance.Workspace.IsOpened;
      }
    }
    public override void Do()
    {
      var ws = Core.Studio.Instance.Workspace;
      ws.SaveAll();
    }
  }
}

/*
 * Asks Core.Studio.Instance to quit when the command runs.
 */
namespace Galmeria.Studio.Commands
{
	public class ExitCommand : StudioCommand
	{
		public override void Do()
		{
			Core.Studio.Instance.Quit();
		}
	}
}

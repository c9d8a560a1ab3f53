/*
 * Command that runs the updater's update check; Enabled is always true, so its menu entry is never
 * greyed out.
 */
namespace Galmeria.Studio.Commands
{
    /// <summary>
    /// Команда проверки обновлений
    /// </summary>
    public class CheckUpdatesCommand : StudioCommand
    {
        public override bool Enabled
        {
            get
            {
                return true;
            }
        }

        public override void Do()
        {
           GalvaRio.Utils.Updater.CheckUpdates(false);
        }      
    }
}

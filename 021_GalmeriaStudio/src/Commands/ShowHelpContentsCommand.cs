namespace Galmeria.Studio.Commands
{
    using Galmeria.Studio.Solution;
    using Galmeria.Studio.Core;

    /// <summary>
    /// Команда показа содержимого файла помощи
    /// </summary>
    public class ShowHelpContentsCommand : StudioCommand
    {
        public override void Do()
        {
            // A missing or unassociated file is only logged.
            HelpPresenter.ShowHelp(Studio.Instance.HelpFile);
        }
    }
}

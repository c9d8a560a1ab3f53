/*
 * Reports studio activity to UserExperienceService once HookEvents has subscribed to the events.
 * The end of startup starts a session, creating or opening a project sets the current project
 * guid, and closing a project resets it to Guid.Empty. Until HookEvents is called, nothing is
 * subscribed, and activate only returns 1.
 */
using Galmeria.Platform.UserExperience;
using Galmeria.Studio.Core;
using Galmeria.Studio.Solution;
using System;

namespace Galmeria.CAE
{
    /// <summary>
    /// Модуль старта и обработки сессии для сервера мониторинга пользовательского опыта
    /// </summary>
    public class UserExperienceServiceSessionStarterService : Galmeria.ModuleBase.CwComponent
    {
        public override int activate()
        {
            return 1;
        }

        public void HookEvents()
        {
            Startup.StartEnded += StartSession;
            // Creation reuses the open handler, so a new project is reported exactly like an
            // opened one.
            Startup.Studio.Events.ProjectEvents.ProjectCreated += ProjectEvents_ProjectOpened;
            Startup.Studio.Events.ProjectEvents.ProjectOpened += ProjectEvents_ProjectOpened;
            Startup.Studio.Events.ProjectEvents.ProjectClosing += ProjectEvents_ProjectClosing;
        }

        private void ProjectEvents_ProjectClosing(IProject project)
        {
            UserExperienceService.SetProjectGuid(Guid.Empty); 
        }
        void ProjectEvents_ProjectOpened(IProject project)
        {
            CaeProject caeProject = project.Object as CaeProject;
            // A project whose Object is not a CaeProject is reported as Guid.Empty.
            UserExperienceService.SetProjectGuid(caeProject == null ? Guid.Empty : caeProject.Guid);
        }

        public void StartSession(object obj, EventArgs eventArgs)
        {
            UserExperienceService.StartSession();
        }
    }
}

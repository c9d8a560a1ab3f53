/*
 * Groups the studio's five event sets: control, command, workspace, document and project. Each set
 * is created once when the object is built and held in a readonly field, so the same instance
 * lives as long as this object. Every set is reachable in three ways: the public field, a public
 * property typed as the concrete class, and an explicit IStudioEvents property typed as its
 * interface. All three return the same object. A handler attached through the interface is
 * therefore seen by code that raises events through the concrete class.
 */
using Galmeria.Studio.Core.Events;

namespace Galmeria.Studio.Core
{
    class StudioEvents : IStudioEvents
    {
        /// <summary>
        /// Readonly fixes the reference, not the contents: the event objects themselves can still
        /// be changed through these public fields.
        /// </summary>
        public readonly ControlEvents controlEvents = new ControlEvents();
        public readonly CommandEvents commandEvents = new CommandEvents();
        public readonly WorkspaceEvents workspaceEvents = new WorkspaceEvents();
        public readonly DocumentEvents documentEvents = new DocumentEvents();
        public readonly ProjectEvents projectEvents = new ProjectEvents();

        public CommandEvents CommandEvents
        {
            get
            {
                return this.commandEvents;
            }
        }

        public DocumentEvents DocumentEvents
        {
            get
            {
                return this.documentEvents;
            }
        }

        public ProjectEvents ProjectEvents
        {
            get
            {
                return this.projectEvents;
            }
        }

        public ControlEvents ControlEvents
        {
            get
            {
                return this.controlEvents;
            }
        }

        public WorkspaceEvents WorkspaceEvents
        {
            get
            {
                return this.workspaceEvents;
            }
        }

        /// <summary>
        /// The explicit implementations serve callers holding only IStudioEvents; they hand out the
        /// same fields as the public properties above.
        /// </summary>
        ICommandEvents IStudioEvents.CommandEvents
        {
            get
            {
                return commandEvents;
            }
        }
        IDocumentEvents IStudioEvents.DocumentEvents
        {
            get
            {
                return this.documentEvents;
            }
        }
        IProjectEvents IStudioEvents.ProjectEvents
        {
            get
            {
                return this.projectEvents;
            }
        }
        IControlEvents IStudioEvents.ControlEvents
        {
            get
            {
                return this.controlEvents;
            }
        }
        IWorkspaceEvents IStudioEvents.WorkspaceEvents
        {
            get
            {
                return this.workspaceEvents;
            }
        }
    }
}

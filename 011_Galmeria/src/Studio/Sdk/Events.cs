// Studio SDK: the Studio's events.
using System;
using System.ComponentModel;
using Galmeria.Studio.Solution;

namespace Galmeria.Studio.Core.Events
{
    /// <summary>
    /// Unlike EventHandler, these delegates take no sender or EventArgs; handlers get the document,
    /// project or workspace directly.
    /// </summary>
    public delegate void DocumentHandler(IDocument document);

    /// <summary>
    /// The CancelEventArgs gives handlers a Cancel flag for the file that is opening.
    /// </summary>
    public delegate void AnyFileDocumentHandler(IDocument document, CancelEventArgs args);

    public delegate void ProjectHandler(IProject project);

    public delegate void WorkspaceHandler(IWorkspace workspace);

    public interface IStudioEvents
    {
        ICommandEvents CommandEvents { get; }
        IDocumentEvents DocumentEvents { get; }
        IProjectEvents ProjectEvents { get; }
        IControlEvents ControlEvents { get; }
        IWorkspaceEvents WorkspaceEvents { get; }
    }

    public interface ICommandEvents
    {
        event EventHandler BeforeExecute;
        event EventHandler AfterExecute;
    }

    public interface IControlEvents
    {
        event EventHandler Click;
    }

    public interface IDocumentEvents
    {
        event DocumentHandler DocumentOpened;
        event DocumentHandler DocumentSaved;
        event AnyFileDocumentHandler AnyFileDocumentOpening;
    }

    public interface IProjectEvents
    {
        event ProjectHandler ProjectCreated;
        event ProjectHandler ProjectOpened;
        event ProjectHandler ProjectClosing;
        event DocumentHandler DocumentAdded;
        event DocumentHandler DocumentRemoving;
    }

    public interface IWorkspaceEvents
    {
        event WorkspaceHandler Opened;
        event WorkspaceHandler Closing;
        event WorkspaceHandler Closed;
        event ProjectHandler ProjectAdded;
        event ProjectHandler ProjectRemoving;
    }

    /// <summary>Before and after each command the Studio executes.</summary>
    public class CommandEvents : ICommandEvents
    {
        public event EventHandler BeforeExecute;
        public event EventHandler AfterExecute;

        /// <summary>
        /// The command itself is passed as sender, with empty args, so a handler casts sender to
        /// ICommand to learn which command runs. CommandProcessor raises BeforeExecute before Do,
        /// and AfterExecute after Do and after adding the command to its history. If Do throws,
        /// AfterExecute is skipped.
        /// </summary>
        public void RaiseBeforeExecute(ICommand command)
        {
            // With no subscribers this does nothing.
            if (BeforeExecute != null) BeforeExecute(command, EventArgs.Empty);
        }

        public void RaiseAfterExecute(ICommand command)
        {
            if (AfterExecute != null) AfterExecute(command, EventArgs.Empty);
        }
    }

    /// <summary>Documents added to and removed from projects.</summary>
    public class ProjectEvents : IProjectEvents
    {
        public event ProjectHandler ProjectCreated;
        public event ProjectHandler ProjectOpened;
        public event ProjectHandler ProjectClosing;
        public event DocumentHandler DocumentAdded;
        public event DocumentHandler DocumentRemoving;

        /// <summary>
        /// Each Raise method calls its event only when it has subscribers, so raising with no
        /// listeners does nothing.
        /// </summary>
        public void RaiseProjectCreated(IProject project)
        {
            if (ProjectCreated != null) ProjectCreated(project);
        }

        public void RaiseProjectOpened(IProject project)
        {
            if (ProjectOpened != null) ProjectOpened(project);
        }

        public void RaiseProjectClosing(IProject project)
        {
            if (ProjectClosing != null) ProjectClosing(project);
        }

        public void RaiseDocumentAdded(IDocument document)
        {
            if (DocumentAdded != null) DocumentAdded(document);
        }

        /// <summary>
        /// Handlers run before the raiser goes on, so they see the document at the point where the
        /// raiser calls this.
        /// </summary>
        public void RaiseDocumentRemoving(IDocument document)
        {
            if (DocumentRemoving != null) DocumentRemoving(document);
        }
    }
}

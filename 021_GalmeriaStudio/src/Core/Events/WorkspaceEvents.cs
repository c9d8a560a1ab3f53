/*
 * Holds workspace and project lifecycle events and gives each one a Raise method that calls the
 * handlers only when at least one is attached. Each Raise call runs the handlers synchronously on
 * the caller's thread, in the order they subscribed. Opened fires only for a workspace that has
 * projects. ProjectAdded fires only for a non-null project that is opened.
 */
using System.Windows.Forms;
using Galmeria.Studio.Solution;
using Galmeria.Studio.Tree;
using Galmeria.Studio.Utils;

namespace Galmeria.Studio.Core.Events
{
	/// <summary>
	/// Summary description for DocumentEvents.
	/// </summary>
	class WorkspaceEvents : IWorkspaceEvents
	{
		#region IDocumentEvents Members
		public event WorkspaceHandler Opened = null;
		public void RaiseOpened(IWorkspace workspace)
		{
			// Short-circuiting means workspace is read only when someone subscribed; a workspace
			// with zero projects raises nothing.
			if(Opened != null && workspace.Projects.Count > 0)
				Opened(workspace);
		}
		//---------------------------------------------------------------------
		public event WorkspaceHandler Closing = null;
		public void RaiseClosing(IWorkspace workspace)
		{
			if(Closing != null)
				Closing(workspace);
		}
		//---------------------------------------------------------------------
		public event WorkspaceHandler Closed = null;
		public void RaiseClosed(IWorkspace workspace)
		{
			if(Closed != null)
				Closed(workspace);
		}
		//---------------------------------------------------------------------
		public event ProjectHandler ProjectAdded = null;
		public void RaiseProjectAdded(IProject project)
		{
			// Unlike the other raises, a null project is skipped quietly, and a project not yet
			// opened produces no notification.
			if(ProjectAdded != null && project != null && project.IsOpened)
				ProjectAdded(project);
		}
		//---------------------------------------------------------------------
		public event ProjectHandler ProjectRemoving = null;
		public void RaiseProjectRemoving(IProject project)
		{
			if(ProjectRemoving != null)
				ProjectRemoving(project);
		}
		#endregion
	}
}

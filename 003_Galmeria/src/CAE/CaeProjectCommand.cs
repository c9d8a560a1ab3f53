/*
 * Base for commands that act on the studio's active project, available only when that project's
 * object is a CaeProject or a Specification; subclasses implement Do.
 */
using Galmeria.Acad;
using Galmeria.Studio.Core;
using Galmeria.Studio.NoteCore;
using Galmeria.Studio.Solution;
using Galmeria.Studio.Tree;

namespace Galmeria.CAE
{
    /// <summary>
    /// Команда проекта
    /// </summary>
    public abstract class CaeProjectCommand : ICommand
    {
        public abstract void Do();

        public virtual bool Supported
        {
            get
            {
                // Any exception while inspecting the studio reports the command as unsupported
                // instead of propagating.
                try
                {
                    return (CaeApplication.Studio.ActiveProject != null && (
                        CaeApplication.Studio.ActiveProject.Object is CaeProject || CaeApplication.Studio.ActiveProject.Object is Specification));
                }
                catch
                {
                    return false;
                }
            }
        }

        public virtual bool Enabled
        {
            get { return Supported; }
        }

        public virtual object Target
        {
            get { return CaeApplication.Studio.ActiveProject.Object; }
            set { }
        }

        /// <summary>
        /// Null when the active object is a Specification rather than a CaeProject.
        /// </summary>
        public CaeProject CaeProject
        {
            get { return Target as CaeProject; }
        }


        public IProject Project
        {
            get { return CaeApplication.Studio.ActiveProject; }
        }
    }
}

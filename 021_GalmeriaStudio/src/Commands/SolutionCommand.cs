/*
 * Base for commands that always act on the studio's current workspace: always supported, enabled
 * while that workspace is non-null, and its target cannot be redirected.
 */
using System;
using Galmeria.Studio.Core;
using static GalvaRio.Utils;
using System.Windows.Forms;
using Galmeria.Studio.Solution;
using Galmeria.Studio.Attributes;


namespace Galmeria.Studio.Commands
{
    public abstract class SolutionCommand : ICommand
    {
        public bool Supported
        {
            get
            {
                return true;
            }
        }

        public virtual bool Enabled
        {
            get
            {
                return (Target != null);
            }
        }


        public virtual object Target
        {
            get
            {
                return Core.Studio.Instance.Workspace;
            }
            set
            {
                // The comparison is by reference; assigning the current workspace is a no-op, and
                // any other value throws ArgumentException, so generic code that sets Target still
                // works for this command.
                if (value != Target)
                {
                    throw new ArgumentException("Cant set SolutionCommand Target");
                }
            }
        }

        /// <summary>
        /// Subclasses override Do; this base only shows a message.
        /// </summary>
        public virtual void Do()
        {
            GalvaRio.Utils.MessageBox.Show("Not Implemented!");
        }
    }
}

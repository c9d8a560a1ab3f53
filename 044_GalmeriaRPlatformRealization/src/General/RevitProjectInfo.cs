/*
 * Wraps a Revit ProjectInfo element and exposes it as a public property, so callers can read it
 * directly.
 */
using Autodesk.Revit.DB;
using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RPlatform.Realization.General
{
    internal sealed class RevitProjectInfo : RevitElement, IRevitProjectInfo
    {
        public ProjectInfo ProjectInfo { get; }


        internal RevitProjectInfo(ProjectInfo projectInfo) : base(projectInfo)
        {
            ProjectInfo = projectInfo;
        }
    }
}

/*
 * Gives a drafting view its own platform interface and adds no members beyond those of RevitView.
 */
using Autodesk.Revit.DB;
using Galmeria.RBim.RPlatform.General;
using Guard;

namespace Galmeria.RPlatform.Realization.General
{
    internal sealed class RevitViewDrafting : RevitView, IRevitViewDrafting
    {
        public RevitViewDrafting(ViewDrafting viewDrafting) : base(viewDrafting)
        {
        }
    }
}

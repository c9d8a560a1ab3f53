/*
 * Holds a Revit tessellated face behind the ITessellatedFace interface and exposes the raw Revit
 * object for code that needs it.
 */
using Autodesk.Revit.DB;
using Galmeria.RBim.RPlatform.Geometry;

namespace Galmeria.RPlatform.Realization.Geometry
{
    public sealed class TessellatedFace : ITessellatedFace
    {
        public TessellatedFace(global::Autodesk.Revit.DB.TessellatedFace face)
        {
            Guard.ThrowIf.Argument.IsNull(face, nameof(face));

            RevitTessellatedFace = face;
        }

        public global::Autodesk.Revit.DB.TessellatedFace RevitTessellatedFace { get; }
    }
}

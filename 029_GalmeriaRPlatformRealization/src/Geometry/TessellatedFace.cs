/*
 * Holds a Revit tessellated face behind the platform's ITessellatedFace interface, rejecting a
 * null face and exposing the wrapped Revit object unchanged.
 */
using Galmeria.RBim.RPlatform.Geometry;
using Guard;
using TesselatedFaceImplementation = Autodesk.Revit.DB.TessellatedFace;

namespace Galmeria.RPlatform.Realization.Geometry
{
    public sealed class TessellatedFace : ITessellatedFace
    {
        public TesselatedFaceImplementation RevitTessellatedFace { get; }
        

        public TessellatedFace(TesselatedFaceImplementation face)
        {
            Guard.ThrowIf.Argument.IsNull(face, nameof(face));
            RevitTessellatedFace = face;
        }
    }
}

/*
 * Exposes three Revit built-in failure definitions through IBuiltInFailures, each wrapped once in
 * a RevitFailureDefinitionId when an instance is built.
 */
using Autodesk.Revit.DB;
using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RPlatform.Realization.General
{
    public sealed class BuiltInFailures : IBuiltInFailures
    {
        /// <summary>
        /// The full Autodesk.Revit.DB prefix is needed because, inside this class, the bare name
        /// BuiltInFailures means the class itself.
        /// </summary>
        public IFailureDefinitionId InaccurateCurveBasedFamily { get; } =
            new RevitFailureDefinitionId(Autodesk.Revit.DB.BuiltInFailures.InaccurateFailures.InaccurateCurveBasedFamily);

        public IFailureDefinitionId InaccurateReferencePlane { get; } =
            new RevitFailureDefinitionId(Autodesk.Revit.DB.BuiltInFailures.InaccurateFailures.InaccurateRefPlane);

        public IFailureDefinitionId DuplicateInstances { get; } =
            new RevitFailureDefinitionId(Autodesk.Revit.DB.BuiltInFailures.OverlapFailures.DuplicateInstances);
    }
}

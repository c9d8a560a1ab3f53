/*
 * Exposes three Revit built-in failure definitions as IFailureDefinitionId values; each wraps a
 * Revit failure id in a RevitFailureDefinitionId created once per instance, and
 * InaccurateReferencePlane wraps the member named InaccurateRefPlane.
 */
using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RPlatform.Realization.General;

public sealed class BuiltInFailures : IBuiltInFailures
{
    #region IBuiltInFailures Members

    public IFailureDefinitionId InaccurateCurveBasedFamily { get; } =
        new RevitFailureDefinitionId(Autodesk.Revit.DB.BuiltInFailures.InaccurateFailures.InaccurateCurveBasedFamily);

    public IFailureDefinitionId InaccurateReferencePlane { get; } =
        new RevitFailureDefinitionId(Autodesk.Revit.DB.BuiltInFailures.InaccurateFailures.InaccurateRefPlane);

    public IFailureDefinitionId DuplicateInstances { get; } =
        new RevitFailureDefinitionId(Autodesk.Revit.DB.BuiltInFailures.OverlapFailures.DuplicateInstances);

    #endregion
}

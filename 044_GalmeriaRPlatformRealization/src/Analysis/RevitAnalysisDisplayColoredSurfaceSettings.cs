/*
 * Holds a Revit coloured-surface settings object behind the platform interface. It exposes only
 * the wrapped object, for code that builds the display style.
 */
#region Usings

using Autodesk.Revit.DB.Analysis;
using Galmeria.RBim.RPlatform.Analysis;

#endregion

namespace Galmeria.RPlatform.Realization.Analysis
{
    public sealed class RevitAnalysisDisplayColoredSurfaceSettings : IAnalysisDisplayColoredSurfaceSettings
    {
        public AnalysisDisplayColoredSurfaceSettings RevitSettings { get; }

        public RevitAnalysisDisplayColoredSurfaceSettings(AnalysisDisplayColoredSurfaceSettings revitSettings)
        {
            RevitSettings = revitSettings;
        }
    }
}

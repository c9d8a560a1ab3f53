/*
 * Each call creates a new, default Revit analysis display settings object and returns it wrapped
 * in its platform adapter, so callers can change the returned object without touching settings
 * from earlier calls.
 */
#region Usings

using Autodesk.Revit.DB.Analysis;
using Galmeria.RBim.RPlatform.Analysis;

#endregion

namespace Galmeria.RPlatform.Realization.Analysis
{
    public sealed class AnalysisDisplaySettingsFactory : IAnalysisDisplaySettingsFactory
    {
        /// <summary>
        /// Only the coloured-surface wrapper is built through its constructor without a null check.
        /// That doesn't matter here, because the object passed in is always newly created.
        /// </summary>
        public IAnalysisDisplayColoredSurfaceSettings CreateColoredSurfaceSettings()
        {
            return new RevitAnalysisDisplayColoredSurfaceSettings(new AnalysisDisplayColoredSurfaceSettings());
        }

        public IAnalysisDisplayColorSettings CreateColorSettings()
        {
            return new RevitAnalysisDisplayColorSettings(new AnalysisDisplayColorSettings());
        }

        public IAnalysisDisplayLegendSettings CreateLegendSettings()
        {
            return new RevitAnalysisDisplayLegendSettings(new AnalysisDisplayLegendSettings());
        }
    }
}

/*
 * Adapts Revit legend settings through write-only properties that set the wrapped Revit object
 * directly.
 */
#region Usings

using Autodesk.Revit.DB.Analysis;
using Galmeria.RBim.RPlatform.Analysis;

#endregion

namespace Galmeria.RPlatform.Realization.Analysis
{
    public sealed class RevitAnalysisDisplayLegendSettings : IAnalysisDisplayLegendSettings
    {
        #region c-tor

        public RevitAnalysisDisplayLegendSettings(AnalysisDisplayLegendSettings revitSettings)
        {
            Guard.ThrowIf.Argument.IsNull(revitSettings, nameof(revitSettings));
            RevitSettings = revitSettings;
        }

        #endregion

        public AnalysisDisplayLegendSettings RevitSettings { get; }

        public bool ShowLegend
        {
            set { RevitSettings.ShowLegend = value; }
        }

        /// <summary>
        /// This maps to Revit's ShowDataDescription, so the name differs between the two layers.
        /// </summary>
        public bool ShowDescription
        {
            set { RevitSettings.ShowDataDescription = value; }
        }
    }
}

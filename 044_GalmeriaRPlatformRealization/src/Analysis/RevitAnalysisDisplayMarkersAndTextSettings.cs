/*
 * Adapts Revit marker-and-text settings. Its one write-only property converts a platform Distance
 * into the length value Revit expects.
 */
#region Usings

using Autodesk.Revit.DB.Analysis;
using Galmeria.RBim.RPlatform.Analysis;
using Galmeria.ValueObjects.Common;

#endregion

namespace Galmeria.RPlatform.Realization.Analysis
{
    public sealed class RevitAnalysisDisplayMarkersAndTextSettings : IAnalysisDisplayMarkersAndTextSettings
    {
        #region c-tor

        public RevitAnalysisDisplayMarkersAndTextSettings(AnalysisDisplayMarkersAndTextSettings revitSettings)
        {
            Guard.ThrowIf.Argument.IsNull(revitSettings, nameof(revitSettings));
            RevitSettings = revitSettings;
        }

        #endregion

        public AnalysisDisplayMarkersAndTextSettings RevitSettings { get; }

        public Distance MarkerSize
        {
            // Revit stores lengths in internal units of feet, so the feet value of the Distance is
            // passed rather than its own unit.
            set { RevitSettings.MarkerSize = value.GetValueInFt().Value; }
        }
    }
}

/*
 * Adapts Revit analysis colour settings to the platform interface. Every call on the wrapper
 * writes straight through to the wrapped Revit object; nothing is read back or cached, so the
 * caller passes RevitSettings to Revit when the style is built.
 */
#region Usings

using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Analysis;
using Galmeria.RBim.RPlatform.Analysis;

#endregion

namespace Galmeria.RPlatform.Realization.Analysis
{
    public sealed class RevitAnalysisDisplayColorSettings : IAnalysisDisplayColorSettings
    {
        #region c-tor

        public RevitAnalysisDisplayColorSettings(AnalysisDisplayColorSettings revitSettings)
        {
            Guard.ThrowIf.Argument.IsNull(revitSettings, nameof(revitSettings));
            RevitSettings = revitSettings;
        }

        #endregion

        public ColorSettingsType ColorSettingsType
        {
            // The enum is cast by its numeric value, so both enums must give each member the same
            // underlying number.
            set { RevitSettings.ColorSettingsType = (Autodesk.Revit.DB.Analysis.AnalysisColorSettingsType)value; }
        }

        public AnalysisDisplayColorSettings RevitSettings { get; }

        public void SetMaxColor(byte r, byte g, byte b)
        {
            RevitSettings.MaxColor = new Color(r, g, b);
        }

        /// <summary>
        /// Each ValueColor becomes one colour entry at its value; for example, R=255, G=0, B=0,
        /// Value=10 gives pure red at 10. An empty map passes an empty list, and a null map throws
        /// from Select.
        /// </summary>
        public void SetIntermediateColors(IEnumerable<ValueColor> map)
        {
            var entries = map
                .Select(c => new AnalysisDisplayColorEntry(new Color(c.R, c.G, c.B), c.Value))
                .ToList();
            RevitSettings.SetIntermediateColors(entries);
        }
    }
}

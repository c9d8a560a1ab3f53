/*
 * Wraps a Revit analysis display style, keeping the Revit object private. Only its element id
 * leaves the wrapper, converted to the platform id type.
 */
#region Usings

using Autodesk.Revit.DB.Analysis;
using Galmeria.RBim.RPlatform.Analysis;
using Galmeria.RBim.RPlatform.General;
using Galmeria.RPlatform.Realization.General;

#endregion

namespace Galmeria.RPlatform.Realization.Analysis
{
    public sealed class RevitAnalysisDisplayStyle : IAnalysisDisplayStyle
    {
        #region c-tor

        public RevitAnalysisDisplayStyle(AnalysisDisplayStyle revitStyle)
        {
            Guard.ThrowIf.Argument.IsNull(revitStyle, nameof(revitStyle));
            RevitStyle = revitStyle;
        }

        #endregion

        private AnalysisDisplayStyle RevitStyle { get; }

        public RevitElementId Id => RevitStyle.Id.ToGalmeriaId();
    }
}

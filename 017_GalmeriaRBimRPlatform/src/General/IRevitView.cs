/*
 * Defines a view element with a settable scale, an analysis display style id and a sketch plane.
 */
using Galmeria.RBim.RPlatform.Analysis;
using Galmeria.RBim.RPlatform.Geometry;

namespace Galmeria.RBim.RPlatform.General {
    public interface IRevitView : IRevitElement, System.IEquatable<IRevitElement> {

        int Scale { get; set; }
        RevitElementId AnalysisDisplayStyleId { get; set; }
        /// <summary>
        /// Duplicate returns the id of the new view, not the view itself.
        /// </summary>
        RevitElementId Duplicate();
        IRevitSketchPlane SketchPlane { get; set; }
    }
}

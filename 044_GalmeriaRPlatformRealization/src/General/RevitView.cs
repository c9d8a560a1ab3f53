/*
 * Wraps a Revit View as a RevitElement, passing scale, analysis display style and sketch plane
 * through, and can duplicate the view.
 */
using Autodesk.Revit.DB;
using Galmeria.RBim.RPlatform.General;
using Galmeria.RBim.RPlatform.Geometry;
using Galmeria.RPlatform.Realization.Extensions;
using Galmeria.RPlatform.Realization.Geometry;
using Guard;

namespace Galmeria.RPlatform.Realization.General
{
    internal class RevitView : RevitElement, IRevitView
    {
        public RevitView(View view) : base(view)
        {
            Guard.ThrowIf.Argument.IsNull(view, nameof(view));

            View = view;
        }

        /// <summary>
        /// Internal so that other wrappers, such as RevitUIDocument's ActiveView setter and
        /// RevitViewSchedule, can reach the Revit view.
        /// </summary>
        internal View View { get; }

        public int Scale
        {
            get => View.Scale;
            set => View.Scale = value;
        }

        public RevitElementId AnalysisDisplayStyleId
        {
            get => View.AnalysisDisplayStyleId.ToGalmeriaId();
            set => View.AnalysisDisplayStyleId = value.ToRevitId();
        }

        public RevitElementId Duplicate()
        {
            // Makes a plain duplicate and returns the new view's id as a platform id.
            return View.Duplicate(ViewDuplicateOption.Duplicate).ToGalmeriaId();
        }

        public IRevitSketchPlane SketchPlane
        {
            get => new RevitSketchPlane(View.SketchPlane);
            // The value must be a RevitSketchPlane.
            set => View.SketchPlane = ((RevitSketchPlane)value).SketchPlane;
        }
    }
}

/*
 * Wraps a Revit UIDocument, exposing the active view, its open UI view, element-type placement and
 * the document as platform wrappers built anew on each access.
 */
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Galmeria.RBim.RPlatform.General;
using Guard;

namespace Galmeria.RPlatform.Realization.General
{
    public sealed class RevitUIDocument : IRevitUIDocument
    {
        private UIDocument UIDocument { get; }

        public RevitUIDocument(UIDocument document)
        {
            Guard.ThrowIf.Argument.IsNull(document, nameof(document));

            UIDocument = document;
        }

        public IRevitView ActiveView
        {
            // This getter does no null check of its own; a null active view reaches the RevitView
            // constructor guard.
            get { return new RevitView(UIDocument.ActiveView); }
            // The value must be a RevitView so its inner View can be set.
            set { UIDocument.ActiveView = ((RevitView)value).View; }
        }

        public IRevitUIView ActiveUIView
        {
            get
            {
                var activeView = UIDocument.ActiveView;
                if (activeView == null) return null;

                // Finds the open UI view by the active view's id; the result is null when no view
                // is active or no open UI view matches.
                var uiView = UIDocument.GetOpenUIViews()
                    .FirstOrDefault(uiv => uiv.ViewId == activeView.Id);

                return uiView != null ? new RevitUIView(uiView) : null;
            }
        }

        public void PostRequestForElementTypePlacement(IRevitElementType elementType)
        {
            Guard.ThrowIf.Argument.IsNull(elementType, nameof(elementType));

            UIDocument.PostRequestForElementTypePlacement(((RevitElementType)elementType).ElementType);
        }

        public IRevitDocument Document
        {
            get
            {
                var document = UIDocument.Document;
                return document != null ? new RevitDocument(document) : null;
            }
        }
    }
}

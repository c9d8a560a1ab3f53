// Stand-in for Autodesk Revit's RevitAPIUI.dll (Revit cannot run here). Only the members the Revit line calls.
// Dialogs do not show: TaskDialog.Show records the dialog and returns Close (no user answers here); a pick is cancelled.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI
{
    public enum Result
    {
        Failed = -1,
        Succeeded = 0,
        Cancelled = 1
    }

    public interface IExternalCommand
    {
        Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements);
    }

    public class ExternalCommandData
    {
        /// <summary>Stand-in.</summary>
        public ExternalCommandData(UIApplication application)
        {
            Application = application;
        }

        public UIApplication Application { get; }
    }

    public class UIApplication
    {
        /// <summary>Stand-in.</summary>
        public UIApplication(ApplicationServices.Application application, UIDocument activeUIDocument)
        {
            Application = application;
            ActiveUIDocument = activeUIDocument;
        }

        public ApplicationServices.Application Application { get; }
        public UIDocument ActiveUIDocument { get; }
    }

    public class UIDocument
    {
        private readonly List<UIView> _openViews = new List<UIView>();

        public UIDocument(Document document)
        {
            Document = document;
        }

        public Document Document { get; }
        public Selection.Selection Selection { get; } = new Selection.Selection();

        public View ActiveView
        {
            get => Document.ActiveView;
            set => Document.ActiveView = value;
        }

        public IList<UIView> GetOpenUIViews()
        {
            // Each view that is active during a call is added once and then kept, so a view that
            // was active earlier stays in the list. Revit instead lists the view windows that are
            // actually open.
            if (ActiveView != null && _openViews.All(v => v.ViewId != ActiveView.Id))
            {
                _openViews.Add(new UIView(ActiveView.Id));
            }
            return _openViews.ToList();
        }

        /// <summary>
        /// This does nothing here. In Revit it posts a request to start placing an instance of the
        /// given type once the command returns.
        /// </summary>
        public void PostRequestForElementTypePlacement(ElementType elementType)
        {
        }
    }

    public class UIView
    {
        internal UIView(ElementId viewId)
        {
            ViewId = viewId;
        }

        public ElementId ViewId { get; }

        /// <summary>
        /// This does nothing in this stub. In Revit it zooms the view so that all of its elements
        /// show.
        /// </summary>
        public void ZoomToFit()
        {
        }
    }

    [Flags]
    public enum TaskDialogCommonButtons
    {
        None = 0,
        Ok = 1,
        Yes = 2,
        No = 4,
        Cancel = 8,
        Retry = 16,
        Close = 32
    }

    public enum TaskDialogResult
    {
        None = 0,
        Ok = 1,
        Cancel = 2,
        Retry = 4,
        Yes = 6,
        No = 7,
        Close = 8
    }

    public enum TaskDialogIcon
    {
        TaskDialogIconNone,
        TaskDialogIconWarning,
        TaskDialogIconError,
        TaskDialogIconInformation,
        TaskDialogIconShield
    }

    public class TaskDialog
    {
        public TaskDialog(string title)
        {
            Title = title;
        }

        /// <summary>Stand-in: the dialogs shown so far, as "title: content".</summary>
        public static List<string> Shown { get; } = new List<string>();

        public string Title { get; set; }
        public bool TitleAutoPrefix { get; set; } = true;
        public string MainInstruction { get; set; }
        public string MainContent { get; set; }
        public TaskDialogCommonButtons CommonButtons { get; set; }
        public TaskDialogIcon MainIcon { get; set; }

        public TaskDialogResult Show()
        {
            // CommonButtons, MainIcon and TitleAutoPrefix change neither the recorded text nor the
            // returned result.
            Shown.Add(Title + ": " + (MainInstruction ?? MainContent));
            return TaskDialogResult.Close;
        }

        public static TaskDialogResult Show(string title, string mainInstruction) =>
            new TaskDialog(title) { MainInstruction = mainInstruction }.Show();

        public static TaskDialogResult Show(string title, string mainInstruction, TaskDialogCommonButtons buttons) =>
            new TaskDialog(title) { MainInstruction = mainInstruction, CommonButtons = buttons }.Show();
    }
}

namespace Autodesk.Revit.UI.Selection
{
    public enum ObjectType
    {
        Nothing,
        Element,
        PointOnElement,
        Edge,
        Face,
        LinkedElement,
        Subelement
    }

    public interface ISelectionFilter
    {
        bool AllowElement(Element elem);

        bool AllowReference(Reference reference, XYZ position);
    }

    public class Selection
    {
        private ICollection<ElementId> _ids = new List<ElementId>();

        public ICollection<ElementId> GetElementIds() => _ids.ToList();

        public void SetElementIds(ICollection<ElementId> elementIds) => _ids = elementIds.ToList();

        public Reference PickObject(ObjectType objectType, string statusPrompt) => throw Cancelled();

        public Reference PickObject(ObjectType objectType, ISelectionFilter selectionFilter, string statusPrompt) => PickObject(objectType, statusPrompt);

        public XYZ PickPoint(string statusPrompt) => throw Cancelled();

        private static Exception Cancelled() => new Exceptions.OperationCanceledException("The user aborted the pick operation.");
    }
}

namespace Autodesk.Revit.Exceptions
{
    public class OperationCanceledException : ApplicationException
    {
        public OperationCanceledException(string message) : base(message)
        {
        }
    }
}

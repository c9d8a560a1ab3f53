// Studio SDK: the main window, its bars, controls, status, output and property bar.
using System.Collections;
using System.Drawing;
using Galmeria.Studio.Core;
using Galmeria.Studio.Forms;
using Galmeria.Studio.Solution;

namespace Galmeria.Studio.UI
{
    /// <summary>A part of the main window.</summary>
    public interface IControl
    {
        Point Location { get; set; }
        Size Size { get; set; }
        string Name { get; set; }
        bool Enabled { get; set; }
        bool Visible { get; set; }
        void Show();
        void Hide();
    }

    /// <summary>A menu item or tool button that runs a command.</summary>
    public interface ICommandControl : IControl
    {
        ICommandBar Parent { get; }
        ICommand Command { get; set; }
        object Control { get; }
        string Text { get; set; }
        int Index { get; set; }
        Image Icon { get; set; }
        void Execute();
        void Create();
    }

    /// <summary>A menu, tool bar or docking bar with its controls.</summary>
    public interface ICommandBar : ICommandControl
    {
        IBars Childs { get; }
        IControls Controls { get; }
        ICommandControl CreateControl(string name, ICommand command);
        void RemoveControl(ICommandControl control);
        void ShowContextMenu();
    }

    /// <summary>Marks a bar shown as a docking window.</summary>
    public interface IDockingWindow
    {
    }

    public interface IBars : IEnumerable
    {
        ICommandBar this[string name] { get; }
        int Count { get; }
        void Add(ICommandBar bar);
        void Clear();
    }

    public interface IControls : IEnumerable
    {
        ICommandControl this[int index] { get; }
        int Count { get; }
        void Add(ICommandControl control);
        void Remove(ICommandControl control);
        void Sort();
    }

    public interface IProgress
    {
        int Value { get; set; }
        int Min { get; set; }
        int Max { get; set; }
        bool Visible { get; set; }
    }

    /// <summary>The status bar: a message and a progress bar.</summary>
    public interface IStatus : IControl
    {
        string Message { get; set; }
        IProgress Progress { get; }
    }

    public interface IOutput
    {
        void Write(string text);
        void WriteLine(string text);
        void Clear();
    }

    /// <summary>The document area: the views open in tabs.</summary>
    public interface IBrowser
    {
        IViews Views { get; }
        IView ActiveView { get; }
        IDocument ActiveDocument { get; }
        void SelectView(IView view);
        IView OpenView(IDocument doc);
        IView OpenView(IDocument doc, IViewType type);
        void CloseView(IView view);
    }

    /// <summary>The property bar ("Upp").</summary>
    public interface IUpp
    {
        void Select(object obj);
        void Refresh();
        IPropertyGridControl PropertyGrid { get; }
    }

    public enum TaskPriority
    {
        Low,
        Normal,
        High
    }

    public interface ITaskItem
    {
        TaskPriority Priority { get; }
        string Description { get; }
        string FileName { get; }
        int Line { get; }
        void Delete();
        void Navigate();
        void Select();
    }

    /// <summary>The Studio's main window as add-ins see it.</summary>
    public interface IMainForm
    {
        IUpp Upp { get; }
        IStatus Status { get; }
        IBrowser Browser { get; }
        IBars Bars { get; }
        bool Visible { get; set; }
        void Show();
        void Hide();
        System.Windows.Forms.DialogResult ShowDialog();
    }
}

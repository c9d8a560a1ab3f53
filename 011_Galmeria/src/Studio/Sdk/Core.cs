// Studio SDK: the contracts between the Studio shell (021), its forms (024) and its add-ins.
using System;
using System.Collections;
using System.Reflection;
using Galmeria.Studio.Core.Events;
using Galmeria.Studio.Solution;
using Galmeria.Studio.Tree;
using Galmeria.Studio.UI;

namespace Galmeria.Studio.Core
{
    /// <summary>The Studio: its plug-ins, document and project types, workspace, main window, bars and commands.</summary>
    public interface IStudio
    {
        IPlugInSystem PlugIns { get; }
        IStudioEvents Events { get; }
        IDocumentTypeCollection DocTypes { get; }
        IProjectTypeCollection PrjTypes { get; }
        IWorkspace Workspace { get; }
        IDirectories Directories { get; }
        IAppInfo AppInfo { get; }
        IMainForm MainForm { get; }
        IDocument ActiveDocument { get; }
        IProject ActiveProject { get; }
        IItemObject ActiveItem { get; set; }
        IControl ActiveWindow { get; }
        object Selection { get; set; }
        Galmeria.Reflection.IReflector Reflector { get; }
        IBars Bars { get; }
        ICommands Commands { get; }
        bool IsBusy { get; }
        bool Silent { get; set; }
        string HelpFile { get; }
        string SettingsPath { get; }
        IPerfomanceMeasurement PerfomanceMeasurement { get; }
        bool Start();
        bool Quit();
        void ExecuteCommand(ICommand command);
        IUndoContext SetUndoContext(object obj);
        void ReportError(Exception exception);
        void AddService(Type serviceType, object service);
        void RemoveService(Type serviceType);
        object GetService(Type serviceType);
    }

    /// <summary>A Studio command: Do runs it when Supported and Enabled for its Target.</summary>
    public interface ICommand
    {
        object Target { get; set; }
        bool Supported { get; }
        bool Enabled { get; }
        void Do();
    }

    /// <summary>A command that leaves the focus where it is (the main window is not activated after it).</summary>
    public interface ICommandNoActivateMainForm : ICommand
    {
    }

    /// <summary>A command that knows the control (menu item, button) that runs it.</summary>
    public interface IControlCommand : ICommand
    {
        ICommandControl Control { get; set; }
    }

    /// <summary>The commands run so far.</summary>
    public interface ICommands : IEnumerable
    {
        ICommand this[int index] { get; }
        int Count { get; }
        void Add(ICommand command);
        void Remove(ICommand command);
    }

    /// <summary>An undoable command: Do, Undo, Redo.</summary>
    public interface IUndoCommand
    {
        string Name { get; }
        bool Do();
        void Undo();
        void Redo();
        /// <summary>The inverse command, which the undo context pushes after Do (024 and 021 UndoContext).</summary>
        IUndoCommand UndoCommand { get; }
    }

    /// <summary>Undo and redo stacks of IUndoCommands, with a transaction (Commit / Rollback).</summary>
    public interface IUndoContext
    {
        bool Do(IUndoCommand command);
        void Commit();
        void Rollback();
        void Reset();
        bool CanUndo { get; }
        void Undo();
        bool CanRedo { get; }
        void Redo();
    }

    public interface IPerfomanceMeasurement
    {
        void InitPerfomance();
        void StartPerfomanceMeasure();
        void EndPerfomanceMeasure(string label);
        void DoPerfomanceRecord(string label);
        void SetStartUpPerfomanceMessage(string startUpMsg);
        void ShowStartUpPerfomanceMessage();
        string PerfomanceMessage { get; }
        string AccumulatorMessage { get; }
    }

    /// <summary>An add-in assembly loaded by the plug-in system, with its extensions.</summary>
    public interface IPlugIn : IItem
    {
        string Path { get; }
        bool IsConnected { get; }
        IExtension[] Extensions { get; }
        Assembly Assembly { get; }
        IPlugInSystem PlugInSystem { get; }
        void Connect();
    }

    public interface IPlugInSystem : IItemComposite
    {
        IItemCollection<IPlugIn> PlugIns { get; }
        void LoadPlugins();
    }

    /// <summary>The entry of an add-in: the Studio calls it on connect, start-up, shut-down and add-in updates.</summary>
    public interface IExtension
    {
        void OnConnect(IStudio studio);
        void OnDisconnect(IStudio studio);
        void OnStartUp(IStudio studio);
        void OnShutDown(IStudio studio);
        void OnAddInsUpdate(IStudio studio, IPlugIn addin);
    }
}

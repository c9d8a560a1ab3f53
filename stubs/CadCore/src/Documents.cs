// Stand-in for the CAD core: the open drawings, the project's papers with their databases, the selection set and
// the console. The program that plays the CAD system sets the selection and the picked points here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Interop;
using Galmeria.Acad;
using Galmeria.Utils;

namespace WsAcadWrapper
{
    public sealed partial class DocService : IDocService
    {
        private readonly List<string> _drawings = new List<string>();
        private int _locks;

        public string Current { get; private set; }
        public IList<string> Drawings { get { return _drawings.ToList(); } }
        public IList<string> Saved { get; } = new List<string>();

        private ErrCode Open(string name)
        {
            if (!_drawings.Contains(name))
                _drawings.Add(name);
            Current = name;
            return ErrCode.sOK;
        }

        ErrCode IDocService.openNewAcadDrawing(string name) { return _drawings.Contains(name) ? ErrCode.eAlreadyExist : Open(name); }
        ErrCode IDocService.openAcadDrawing(string name) { return Open(name); }

        ErrCode IDocService.closeAcadDrawing(string name)
        {
            if (!_drawings.Remove(name))
                return ErrCode.eNotFound;
            if (Current == name)
                Current = _drawings.LastOrDefault();
            return ErrCode.sOK;
        }

        ErrCode IDocService.saveAcadDrawing(string name)
        {
            if (!_drawings.Contains(name))
                return ErrCode.eNotFound;
            Saved.Add(name);
            return ErrCode.sOK;
        }

        ErrCode IDocService.activateAcadDrawing(string name) { return _drawings.Contains(name) ? Open(name) : ErrCode.eNotFound; }
        bool IDocService.isDrawningOpened(string name) { return _drawings.Contains(name); }
        ErrCode IDocService.closeCurrentDwg() { return Current == null ? ErrCode.eNotFound : ((IDocService)this).closeAcadDrawing(Current); }

        ErrCode IDocService.saveCurrentDwgAs(string name)
        {
            if (Current == null)
                return ErrCode.eNotFound;
            _drawings[_drawings.IndexOf(Current)] = name;
            Current = name;
            Saved.Add(name);
            return ErrCode.sOK;
        }

        string IDocService.getCurrentDwg() { return Current; }
        bool IDocService.isQuiescentState() { return true; }
        bool IDocService.isQuiescentState(string name) { return true; }
        void IDocService.lockCurDoc() { _locks++; }
        void IDocService.unlockCurDoc() { if (_locks > 0) _locks--; }
        bool IDocService.HasLockedDoc() { return _locks > 0; }
    }

    /// <summary>The project's papers (sheets) by id and name, which are shown, and the current one.</summary>
    public sealed class PaperList
    {
        internal readonly List<PaperData> Items = new List<PaperData>();
        internal readonly HashSet<string> Hidden = new HashSet<string>();
        private int _nextId = 1;

        public bool IsOpened { get; internal set; }
        public int CurrentPaperId { get; set; }
        public IList<PaperData> Papers { get { return Items.ToList(); } }

        internal int Find(string name) { return Items.FindIndex(p => string.Equals(p.PaperName, name, StringComparison.OrdinalIgnoreCase)); }

        /// <summary>Adds a paper (a drawing of the project) and makes it current.</summary>
        public int AddPaper(string fileName)
        {
            int index = Find(fileName);
            if (index >= 0)
                return Items[index].PaperId;
            var paper = new PaperData { PaperId = _nextId++, PaperName = fileName, PaperScale = 1, AcadUnit = 1, PaperW = 297, PaperH = 210 };
            Items.Add(paper);
            CurrentPaperId = paper.PaperId;
            return paper.PaperId;
        }
    }

    /// <summary>
    /// The project service over the paper list. A member's signature names WPF types: under Mono, which has no WPF,
    /// this class loads only with the WPF stand-ins beside it, so the host creates it only when the plug-in asks for it.
    /// </summary>
    public sealed partial class ProjectService : IProjectService
    {
        private static readonly string[] Formats = { "A0", "A1", "A2", "A3", "A4" };
        private static readonly double[,] FormatSizes = { { 841, 1189 }, { 594, 841 }, { 420, 594 }, { 297, 420 }, { 210, 297 } };

        private readonly PaperList _list;

        internal ProjectService(PaperList list) { _list = list; }

        ErrCode IProjectService.openProject(string[] fNames)
        {
            if (_list.IsOpened)
                return ErrCode.eAlreadyExist;
            _list.IsOpened = true;
            foreach (var name in fNames ?? new string[0])
                _list.AddPaper(name);
            return ErrCode.sOK;
        }

        ErrCode IProjectService.closeProject()
        {
            if (!_list.IsOpened)
                return ErrCode.eNotFound;
            _list.IsOpened = false;
            _list.Items.Clear();
            _list.Hidden.Clear();
            _list.CurrentPaperId = 0;
            return ErrCode.sOK;
        }

        ErrCode IProjectService.saveProject() { return _list.IsOpened ? ErrCode.sOK : ErrCode.eNotFound; }
        bool IProjectService.isProjectOpened() { return _list.IsOpened; }

        ErrCode IProjectService.addNewPaper(string fileName, string tmplName)
        {
            if (_list.Find(fileName) >= 0)
                return ErrCode.eAlreadyExist;
            _list.AddPaper(fileName);
            return ErrCode.sOK;
        }

        ErrCode IProjectService.addExistingPaper(string fileName) { return ((IProjectService)this).addNewPaper(fileName, null); }

        ErrCode IProjectService.remPaper(string fileName)
        {
            int index = _list.Find(fileName);
            return index < 0 ? ErrCode.eNotFound : ((IProjectService)this).remPaper(_list.Items[index].PaperId);
        }

        ErrCode IProjectService.remPaper(int paperId)
        {
            int index = _list.Items.FindIndex(p => p.PaperId == paperId);
            if (index < 0)
                return ErrCode.eNotFound;
            _list.Hidden.Remove(_list.Items[index].PaperName);
            _list.Items.RemoveAt(index);
            if (_list.CurrentPaperId == paperId)
                _list.CurrentPaperId = _list.Items.Count == 0 ? 0 : _list.Items[_list.Items.Count - 1].PaperId;
            return ErrCode.sOK;
        }

        ErrCode IProjectService.getPaperList(out int[] paperIds, out string[] paperNames)
        {
            paperIds = _list.Items.Select(p => p.PaperId).ToArray();
            paperNames = _list.Items.Select(p => p.PaperName).ToArray();
            return ErrCode.sOK;
        }

        int IProjectService.getPaperId(string paperName) { int index = _list.Find(paperName); return index < 0 ? -1 : _list.Items[index].PaperId; }
        string IProjectService.getPaperName(int paperId) { return _list.Items.Where(p => p.PaperId == paperId).Select(p => p.PaperName).FirstOrDefault(); }

        ErrCode IProjectService.showPaper(string paperName)
        {
            int index = _list.Find(paperName);
            if (index < 0)
                return ErrCode.eNotFound;
            _list.Hidden.Remove(_list.Items[index].PaperName);
            _list.CurrentPaperId = _list.Items[index].PaperId;
            return ErrCode.sOK;
        }

        ErrCode IProjectService.hidePaper(string paperName)
        {
            int index = _list.Find(paperName);
            if (index < 0)
                return ErrCode.eNotFound;
            _list.Hidden.Add(_list.Items[index].PaperName);
            return ErrCode.sOK;
        }

        bool IProjectService.isPaperVisible(string paperName) { int index = _list.Find(paperName); return index >= 0 && !_list.Hidden.Contains(_list.Items[index].PaperName); }
        bool IProjectService.isCurrentPageInProject() { return _list.Items.Any(p => p.PaperId == _list.CurrentPaperId); }
        bool IProjectService.isQuiescentState() { return true; }
        bool IProjectService.isCurPaperGalmeRia() { return ((IProjectService)this).isCurrentPageInProject(); }
        bool IProjectService.isClosePossible() { return true; }

        PaperData IProjectService.getPaperData(string paperName) { int index = _list.Find(paperName); return index < 0 ? new PaperData() : _list.Items[index]; }

        void IProjectService.setPaperData(string paperName, PaperData paperData)
        {
            int index = _list.Find(paperName);
            if (index < 0)
                throw new ArgumentException("No paper " + paperName);
            paperData.PaperId = _list.Items[index].PaperId;
            _list.Items[index] = paperData;
        }

        PaperData IProjectService.getCurrentPaperData() { return _list.Items.FirstOrDefault(p => p.PaperId == _list.CurrentPaperId); }

        void IProjectService.setCurrentPaperData(PaperData paperData)
        {
            int index = _list.Items.FindIndex(p => p.PaperId == _list.CurrentPaperId);
            if (index < 0)
                throw new InvalidOperationException("No current paper");
            paperData.PaperId = _list.CurrentPaperId;
            _list.Items[index] = paperData;
        }

        string[] IProjectService.getPaperFormats() { return Formats.ToArray(); }

        void IProjectService.getPaperFormat(string name, out double width, out double height)
        {
            int index = Array.IndexOf(Formats, name);
            if (index < 0)
                throw new ArgumentException("Unknown paper format " + name);
            width = FormatSizes[index, 0];
            height = FormatSizes[index, 1];
        }

        void IProjectService.activateCadWindow() { }
        IntPtr IProjectService.getCadWindowHandle() { return IntPtr.Zero; }
        HwndSource IProjectService.createDockControlBar(System.Windows.FrameworkElement frameworkElement, string docControlName, bool hasCloseButton) { throw CadHost.Unsupported(); }
    }

    /// <summary>The databases opened for the papers, and the stack of those made current.</summary>
    public sealed partial class DatabaseSetterService : IDatabaseSetterService
    {
        private readonly PaperList _project;
        private readonly Dictionary<string, int> _opened = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        private readonly Stack<string> _current = new Stack<string>();

        internal DatabaseSetterService(PaperList project) { _project = project; }

        private string ByPaper(int paperId) { return _opened.Where(p => p.Value == paperId).Select(p => p.Key).FirstOrDefault(); }

        ErrCode IDatabaseSetterService.newDataBase(string fileName, string templName)
        {
            if (_opened.ContainsKey(fileName))
                return ErrCode.eAlreadyExist;
            _opened.Add(fileName, 0);
            return ErrCode.sOK;
        }

        ErrCode IDatabaseSetterService.openDataBase(string fileName, bool write)
        {
            if (!_opened.ContainsKey(fileName))
                _opened.Add(fileName, 0);
            return ErrCode.sOK;
        }

        ErrCode IDatabaseSetterService.closeDataBase(string filename) { return _opened.Remove(filename) ? ErrCode.sOK : ErrCode.eNotFound; }
        ErrCode IDatabaseSetterService.saveDataBase(string filename) { return _opened.ContainsKey(filename) ? ErrCode.sOK : ErrCode.eNotFound; }

        ErrCode IDatabaseSetterService.setIndexToDataBase(string fileName, int paperId)
        {
            if (!_opened.ContainsKey(fileName))
                return ErrCode.eNotFound;
            _opened[fileName] = paperId;
            return ErrCode.sOK;
        }

        ErrCode IDatabaseSetterService.setDataBase(string fileName)
        {
            if (!_opened.ContainsKey(fileName))
                return ErrCode.eNotFound;
            _current.Push(fileName);
            return ErrCode.sOK;
        }

        ErrCode IDatabaseSetterService.setDataBase(int paperId)
        {
            string fileName = ByPaper(paperId);
            return fileName == null ? ErrCode.eNotFound : ((IDatabaseSetterService)this).setDataBase(fileName);
        }

        ErrCode IDatabaseSetterService.remDataBase()
        {
            if (_current.Count == 0)
                return ErrCode.eNotFound;
            _current.Pop();
            return ErrCode.sOK;
        }

        bool IDatabaseSetterService.isOpenedDB(string fileName) { return _opened.ContainsKey(fileName); }
        bool IDatabaseSetterService.isOpenedDB(int paperId) { return ByPaper(paperId) != null; }

        string IDatabaseSetterService.getCurrentPaperName() { int paperId = ((IDatabaseSetterService)this).getCurrentPaperId(); return _project.Items.Where(p => p.PaperId == paperId).Select(p => p.PaperName).FirstOrDefault(); }

        int IDatabaseSetterService.getCurrentPaperId()
        {
            int paperId;
            return _current.Count > 0 && _opened.TryGetValue(_current.Peek(), out paperId) && paperId != 0 ? paperId : _project.CurrentPaperId;
        }

        void IDatabaseSetterService.checkDbStackOnEmpty()
        {
            if (_current.Count != 0)
                throw new InvalidOperationException("Database stack is not empty: " + string.Join(", ", _current));
        }
    }

    /// <summary>The selection: the program that plays the CAD system sets what the user picks next.</summary>
    public sealed partial class SelectionService : ISelectionService
    {
        private GlobalId[] _selected = new GlobalId[0];
        private readonly Queue<Point3d> _points = new Queue<Point3d>();

        public void Select(params GlobalId[] ids) { _selected = ids ?? new GlobalId[0]; }
        public void PickPoints(params Point3d[] points) { foreach (var p in points) _points.Enqueue(p); }

        private GlobalId First() { return _selected.Length == 0 ? GlobalId.Null : _selected[0]; }

        GlobalId ISelectionService.selectEntity(string prompt) { return First(); }
        GlobalId[] ISelectionService.selectEntitySet(string prompt) { return _selected.ToArray(); }
        GlobalId[] ISelectionService.selectEntityInsidePolygon(Point3d[] poligonPts) { throw CadHost.Unsupported(); }
        GlobalId[] ISelectionService.selectWoInsidePolygon(Point3d[] poligonPts) { throw CadHost.Unsupported(); }
        GlobalId ISelectionService.selectWo(string prompt) { return First(); }
        GlobalId[] ISelectionService.selectWoSet(string prompt) { return _selected.ToArray(); }
        GlobalId ISelectionService.selectBlock(string prompt) { return First(); }
        ObjectId ISelectionService.selectCurve() { throw CadHost.Unsupported(); }

        ErrCode ISelectionService.selectUserPoint(out Point3d pos, string userPrompt)
        {
            if (_points.Count == 0)
            {
                pos = new Point3d();
                return ErrCode.eUserCancel;
            }
            pos = _points.Dequeue();
            return ErrCode.sOK;
        }

        ErrCode ISelectionService.selectUserPoint(Point3d startPos, out Point3d pos, string userPrompt) { return ((ISelectionService)this).selectUserPoint(out pos, userPrompt); }
        ErrCode ISelectionService.zoomObjects(ObjectId[] objIds) { throw CadHost.Unsupported(); }
        void ISelectionService.setOsnapOffObject(ObjectId objId) { throw CadHost.Unsupported(); }
    }

    /// <summary>The console lines, the highlighted objects; the licence check always refuses.</summary>
    public sealed partial class HighlightService : IHighlightService
    {
        public IList<string> Lines { get; } = new List<string>();
        public IList<GlobalId> Highlighted { get; } = new List<GlobalId>();

        void IHighlightService.hightlightObjects(GlobalId[] objArr, CwColor color) { Highlighted.Clear(); ((IHighlightService)this).hightlightObjectsWithOlds(objArr, color); }
        void IHighlightService.hightlightObjectsWithOlds(GlobalId[] objArr, CwColor color) { foreach (var id in objArr) Highlighted.Add(id); }
        void IHighlightService.unhightlightAll() { Highlighted.Clear(); }
        void IHighlightService.waitUserResponce(string userPrompt) { Lines.Add(userPrompt); }
        void IHighlightService.acadConsolePrint(string message) { Lines.Add(message); }
        double IHighlightService.acadGetReal(string userPrompt) { throw CadHost.Unsupported(); }

        /// <summary>No licence can be had here: the check refuses.</summary>
        bool IHighlightService.isLcm() { return false; }
    }

    /// <summary>The CAD system's folders, under one root (by default the folder of this assembly).</summary>
    public sealed partial class GlobVarsService : IGlobVarsService
    {
        public string Root { get; set; } = Path.GetDirectoryName(typeof(GlobVarsService).Assembly.Location);

        // Ends with a separator, as the plug-in's callers append to it; its "Mod" folder holds the plug-in's modules.
        string IGlobVarsService.InstallPath { get { return Root + Path.DirectorySeparatorChar; } }
        // A CAD install has its per-user data folder (the plug-in writes its settings there): the stand-in makes it.
        string IGlobVarsService.UserDataPath { get { string path = Path.Combine(Root, "UserData"); Directory.CreateDirectory(path); return path; } }
        string IGlobVarsService.UgoRootPath { get { return Path.Combine(Root, "Ugo"); } }
        string IGlobVarsService.XmlPath { get { return Path.Combine(Root, "Xml"); } }
        string IGlobVarsService.DbFilePath { get { return Path.Combine(Root, "Db"); } }
        string IGlobVarsService.MenuPath { get { return Path.Combine(Root, "Menu"); } }
        string IGlobVarsService.Version { get { return typeof(GlobVarsService).Assembly.GetName().Version.ToString(); } }
        string IGlobVarsService.ApplicationName { get { return "CAD stand-in"; } }
    }
}

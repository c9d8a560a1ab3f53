// Stand-in for the CAD system's core (Galmeria.Cad.Core): the facade that the plug-in's ToolwareModule calls, and
// the in-memory services behind 001's IAcadServices. No drawing or geometry kernel: what needs one throws.
using System;
using Galmeria.Acad;

namespace WsAcadWrapper
{
    /// <summary>The entry the plug-in looks up by name: hands out the one set of host services.</summary>
    public static class WsAcadMngWrapFacade
    {
        private static readonly CadHost _host = new CadHost();

        public static IAcadServices getServices()
        {
            return _host;
        }

        /// <summary>The same services, for the program that plays the CAD system (menus, selection, documents).</summary>
        public static CadHost Host
        {
            get { return _host; }
        }
    }

    /// <summary>The host services: commands, context menus, event reactors, documents and papers, selection, objects.</summary>
    public sealed class CadHost : IAcadServices
    {
        internal static NotSupportedException Unsupported()
        {
            return new NotSupportedException("The CAD stand-in has no drawing or geometry kernel.");
        }

        public readonly CommandRegisterService CommandTable = new CommandRegisterService();
        public readonly HandlerService MenuHandlers;
        public readonly EventReactorMgrService Reactors = new EventReactorMgrService();
        public readonly DocService Drawings = new DocService();
        public readonly PaperList Papers = new PaperList();
        public readonly SelectionService SelectionSet = new SelectionService();
        public readonly ObjectStore Objects = new ObjectStore();
        public readonly HighlightService Console = new HighlightService();
        public readonly GlobVarsService Folders = new GlobVarsService();

        private readonly DatabaseSetterService _database;
        private object _project;
        private readonly FarLinkService _farLinks;
        private readonly WoFactoryService _woFactory;
        private readonly IBankCollectionService _bank;
        private readonly IDataFieldRegisterService _dataReg = new DataFieldRegisterService();
        private readonly IUgoService _ugo = new UgoService();
        private readonly IGraphIterator _graph;
        private readonly IAcadSettingsService _settings = new SettingsService();
        private readonly ISpecificationBuilder _spec = new SpecificationBuilderService();
        private readonly IAcadReportService _report = new ReportService();
        private readonly IAcadTextNoteService _notes;
        private readonly IAcadWoLinker _linker = new WoLinkerService();
        private readonly IAcadDrawService _draw;
        private readonly IAcadAcsoService _acso = new AcsoService();
        private readonly ITextStylesMgr _textStyles = new TextStylesMgrService();
        private readonly IMathService _math = new MathService();
        private readonly IVersionNameManager _versions = new VersionNameManagerService();

        public CadHost()
        {
            MenuHandlers = new HandlerService(CommandTable);
            _database = new DatabaseSetterService(Papers);
            _farLinks = new FarLinkService(Objects);
            _notes = new TextNoteService(Objects);
            _woFactory = new WoFactoryService(Objects, Papers);
            _draw = new DrawService(Objects);
            _bank = new BankCollectionService(Objects);
            _graph = new GraphIteratorService(Objects);
        }

        public IAcadCommandRegisterService Commands { get { return CommandTable; } }
        public IBankCollectionService Bank { get { return _bank; } }
        public IDatabaseSetterService Database { get { return _database; } }
        public IDataFieldRegisterService DataReg { get { return _dataReg; } }
        public IDocService Documents { get { return Drawings; } }
        public ISelectionService Selection { get { return SelectionSet; } }
        public IUgoService Ugo { get { return _ugo; } }
        public IEventReactorMgr Events { get { return Reactors; } }
        public IGlobVarsService GlobVars { get { return Folders; } }
        // Made on first use and kept as object: Mono (no WPF) then loads this class without ProjectService,
        // whose signature names WPF types.
        public IProjectService Project
        {
            get
            {
                if (_project == null)
                    _project = new ProjectService(Papers);
                return (IProjectService)_project;
            }
        }
        public IGraphIterator GraphIterator { get { return _graph; } }
        public IAcadSettingsService AcadSettings { get { return _settings; } }
        public ISpecificationBuilder SpecReport { get { return _spec; } }
        public IAcadReportService ReportService { get { return _report; } }
        public IAcadHandlerService HandlerService { get { return MenuHandlers; } }
        public IFarLinkService FarLinkService { get { return _farLinks; } }
        public IHighlightService HighlightService { get { return Console; } }
        public IAcadTextNoteService NoteService { get { return _notes; } }
        public IAcadWoLinker LinkService { get { return _linker; } }
        public IAcadDrawService DrawService { get { return _draw; } }
        public IAcadAcsoService AcsoService { get { return _acso; } }
        public ITextStylesMgr TextStyleService { get { return _textStyles; } }
        public IMathService MathService { get { return _math; } }
        public IWoFactory WoFactory { get { return _woFactory; } }
        public IVersionNameManager VersionNameMgr { get { return _versions; } }

        /// <summary>Runs a registered command by its name, as the host's menus and command line do.</summary>
        public void ExecuteCommand(string name)
        {
            CommandTable.Run(name);
        }
    }

    internal sealed partial class BankCollectionService { private static Exception Unsupported() { return CadHost.Unsupported(); } }
    internal sealed partial class DataFieldRegisterService { private static Exception Unsupported() { return CadHost.Unsupported(); } }
    internal sealed partial class UgoService { private static Exception Unsupported() { return CadHost.Unsupported(); } }
    internal sealed partial class GraphIteratorService { private static Exception Unsupported() { return CadHost.Unsupported(); } }
    internal sealed partial class SettingsService { private static Exception Unsupported() { return CadHost.Unsupported(); } }
    internal sealed partial class SpecificationBuilderService { private static Exception Unsupported() { return CadHost.Unsupported(); } }
    internal sealed partial class ReportService { private static Exception Unsupported() { return CadHost.Unsupported(); } }
    internal sealed partial class TextNoteService { private static Exception Unsupported() { return CadHost.Unsupported(); } }
    internal sealed partial class DrawService { private static Exception Unsupported() { return CadHost.Unsupported(); } }
    internal sealed partial class AcsoService { private static Exception Unsupported() { return CadHost.Unsupported(); } }
    internal sealed partial class VersionNameManagerService { private static Exception Unsupported() { return CadHost.Unsupported(); } }
    internal sealed partial class WsDoWrapper
    {
        private static Exception Unsupported() { return CadHost.Unsupported(); }
        void IDisposable.Dispose() { }
    }
}

/*
 * Gathers the services into one get-only property each, so code reaches commands, drawing,
 * selection, reports and the rest through a single IAcadServices instance. ExecuteCommand is the
 * only method.
 */
namespace Galmeria.Acad
{
    ///<summary>
    /// AutoCad Services
    ///</summary>
    public interface IAcadServices
	{
		IAcadCommandRegisterService Commands { get; } 
		IBankCollectionService Bank { get; }
		IDatabaseSetterService Database { get; }
		IDataFieldRegisterService DataReg { get; }
		IDocService Documents { get; }
		ISelectionService Selection { get; }
		IUgoService Ugo { get; }
		/// <summary>
		/// Typed as IEventReactorMgr, which accepts reactors through AddReactor and is itself an
		/// IEventReactor.
		/// </summary>
		IEventReactorMgr Events { get; }
		IGlobVarsService GlobVars { get; }
		IProjectService Project { get; }
		IGraphIterator GraphIterator { get; }
		IAcadSettingsService AcadSettings { get; }
		ISpecificationBuilder SpecReport { get; } 
		IAcadReportService ReportService { get; } 
		IAcadHandlerService HandlerService { get; }

		IFarLinkService FarLinkService { get; }

		IHighlightService HighlightService { get; }

		IAcadTextNoteService NoteService { get; }

		IAcadWoLinker LinkService { get; }

        IAcadDrawService DrawService { get; }
		IAcadAcsoService AcsoService { get; }

        ITextStylesMgr TextStyleService { get; }

        IMathService MathService { get; }
        IWoFactory WoFactory { get; }
        IVersionNameManager VersionNameMgr { get; }


		void ExecuteCommand(string name);
	};

}

/*
 * Abstract base for a design project. It holds title-block (stamp) fields edited in a property
 * grid, links the project to its database and report documents, and drives automated checks and
 * report recalculation for tests. Derived classes supply SetActiveDataBase and DataBaseType. For
 * tests, RecalcAllForTest runs the checks silently, flattens the check tree to leaf checks and
 * saves them as a table next to the project file. It then updates every collected report that
 * implements IReportUpdater. The project finds its own file by searching the workspace for the
 * entry whose Object is this instance.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using Galmeria.Acad;
using static Galmeria.CAE.Config;
using Galmeria.CAE.StampInfo;
using Galmeria.Data;
using Galmeria.Design;
using Galmeria.Reflection;
using Galmeria.Studio;
using Galmeria.Studio.Attributes;
using Galmeria.Studio.Solution;
using Galmeria.Studio.Tree;
using Galmeria.Studio.UnitTest;
using Galmeria.Studio.Utils;
using Galmeria.Utils;

namespace Galmeria.CAE
	{
	public abstract class CaeProject : IPathCategoryNumberProvider
		{
		/// <summary>
		/// Initialized from the static DefaultDocumentCode at construction, so changing
		/// DefaultDocumentCode later affects only projects created afterwards.
		/// </summary>
		private string _stampDocumentCode = DefaultDocumentCode;
		/// <summary>
		/// A bare file name; GetChecksResultPath joins it with the directory of the project file.
		/// </summary>
		private string checksResultFilePath = "ChecksResults.xml";
		private List<double> _heightList = new List<double>();
		private List<double> _mountFreqList = new List<double>();
		public static string DefaultDocumentCode = "<Шифр комплекта документации><Порядковый номер документа>";

		protected Galmeria.Data.DataBaseDocument _DataBase;
		private Guid _guid;

		/// <summary>
		/// Sets most stamp strings to empty; StampCustomerAddress and StampBasicMark are not
		/// assigned here and start as null.
		/// </summary>
		protected CaeProject()
			{
			StampCustomerName = string.Empty;
			StampProjectName = string.Empty;
			StampProjectStage = string.Empty;
			StampOrganizationName = string.Empty;
			StampOrganizationCode = string.Empty;
			StampExDeveloper = string.Empty;
			StampExCheck = string.Empty;
			StampExManager = string.Empty;
			StampExDepManager = string.Empty;
			StampExNControl = string.Empty;
			StampExConfirm = string.Empty;
			StampGIP = string.Empty;
			}

		/// <summary>
		/// The DynamicPropertyFilter attributes on the stamp properties name ShowStampProp and, on
		/// some, AppType with a list of application types. Both are exposed below as hidden
		/// properties for this filtering.
		/// </summary>
		[Property(Text = "Наименование предприятия", Description = "[CUSTOMER_NAME]", Category = "1. Свойства проекта"), PropertyOrder(100), DynamicPropertyFilter("ShowStampProp", "True")]
		public string StampCustomerName { get; set; }

		[Property(Text = "Адрес организации заказчика", Description = "[CUSTOMER_ADDRESS]", Category = "1. Свойства проекта"), PropertyOrder(100), DynamicPropertyFilter("ShowStampProp", "True"), DynamicPropertyFilter("AppType", "OPS", "SCS", "WaterSupply")]
		public string StampCustomerAddress { get; set; }

		[Property(Text = "Наименование проекта", Description = "[PROJECT_NAME]", Category = "1. Свойства проекта"), PropertyOrder(101), DynamicPropertyFilter("ShowStampProp", "True")]
		public string StampProjectName { get; set; }

		[Property(Text = "Стадия проекта", Description = "[PS]", Category = "1. Свойства проекта"), PropertyOrder(102), DynamicPropertyFilter("ShowStampProp", "True")]
		public string StampProjectStage { get; set; }

		[Property(Text = "Организация исполнитель проекта", Description = "[EXECUTOR_NAME]", Category = "1. Свойства проекта"), PropertyOrder(103), DynamicPropertyFilter("ShowStampProp", "True")]
		public string StampOrganizationName { get; set; }

		[Property(Text = "Шифр комплекта документации", Description = ""
		, Category = "1. Свойства проекта"), PropertyOrder(104), DynamicPropertyFilter("ShowStampProp", "True")	       
		, DynamicPropertyFilter("AppType", "Electrica","WaterSupply")]
		public string StampOrganizationCode { get; set; }

		[Property(Text = "Обозначение (шифр) документов", Description = "[DOCUMENT_NUMBER]", Category = "1. Свойства проекта", EditorType = typeof(SelectObjectEditor)), PropertyOrder(105)
		, DynamicPropertyFilter("ShowStampProp", "True")]
		public string StampDocumentCode
			{
			get { return _stampDocumentCode; }
			set { _stampDocumentCode = value; }
			}

		/// <summary>
		/// Метод редактирования средствами диалогового окна. 
		/// Маска берется из типа stamp info (ReportStampData)
		/// </summary>
		public string SelectStampDocumentCode()
			{
			// The mask type comes from ReportDocument.ReportStampDataProvider, falling back to
			// ReportStampData when that is null. The method never assigns StampDocumentCode
			// itself, so the caller must store the returned string. That string is the current
			// code unless the dialog closes with OK, in which case it is the dialog's Mask.
			var type = ReportDocument.ReportStampDataProvider;
			if (type == null)
				{
				type = typeof(ReportStampData);
				}
			using (CaeStampInfoEditorForm stampInfoForm = new CaeStampInfoEditorForm())
				{
				stampInfoForm.SetData(type, this.StampDocumentCode);
				if (stampInfoForm.ShowDialog() != System.Windows.Forms.DialogResult.OK)
					{
					return this.StampDocumentCode;
					}
				return stampInfoForm.Mask;
				}
			}

		[Property(Text = "Марка основного комплекта", Description = "Марка основного комплекта рабочих чертежей по ГОСТ 21.101-97\n [BASIC_MARK]"
		, Category = "1. Свойства проекта"), PropertyOrder(106), DynamicPropertyFilter("ShowStampProp", "True")
		 , DynamicPropertyFilter("AppType", "OPS", "SCS", "WaterSupply")
		]
		public string StampBasicMark { get; set; }

		[Property(Text = "Разработал", Description = "[DEVELOPER]", Category = "2. Исполнители"), PropertyOrder(200), DynamicPropertyFilter("ShowStampProp", "True")]
		public string StampExDeveloper { get; set; }

		[Property(Text = "Проверил", Description = "[CHECK]", Category = "2. Исполнители"), PropertyOrder(201), DynamicPropertyFilter("ShowStampProp", "True")]
		public string StampExCheck { get; set; }

		[Property(Text = "Руководитель группы/отделения", Description = "[GROUP_MNG]", Category = "2. Исполнители"), PropertyOrder(202), DynamicPropertyFilter("ShowStampProp", "True")]
		public string StampExManager { get; set; }

		[Property(Text = "Начальник отдела", Description = "[DEP_MNG]", Category = "2. Исполнители"), PropertyOrder(203), DynamicPropertyFilter("ShowStampProp", "True")]
		public string StampExDepManager { get; set; }

		[Property(Text = "Нормоконтролер", Description = "[NCONTROL]", Category = "2. Исполнители"), PropertyOrder(204), DynamicPropertyFilter("ShowStampProp", "True")]
		public string StampExNControl { get; set; }

		[Property(Text = "Утвердил", Description = "[CONFIRM]", Category = "2. Исполнители"), PropertyOrder(205), DynamicPropertyFilter("ShowStampProp", "True")]
		public string StampExConfirm { get; set; }

		[Property(Text = "ГИП", Description = "[GIP]", Category = "2. Исполнители"), PropertyOrder(206), DynamicPropertyFilter("ShowStampProp", "True")]
		public string StampGIP { get; set; }

		/// <summary>
		/// Для динамической фильтрации свойств
		/// </summary>
		[Property(Visible = false)]
		public ApplicationTypeEnum AppType => CaeApplication.ApplicationType;

		/// <summary>
		/// Для динамической фильтрации свойств
		/// </summary>
		[Property(Visible = false)]
		public bool ShowStampProp => ShowStampPropStat;

		/// <summary>
		/// Для динамической фильтрации свойств
		/// </summary>
		public static bool ShowStampPropStat { get; set; }

		#region ReportAttributes

		/// <summary>
		/// These project items are excluded from XML serialization, so they are not written with
		/// the rest of the project.
		/// </summary>
		[XmlIgnore(), ProjectItem()]
		public DataBaseDocument DataBase
			{
			get { return _DataBase; }
			// The field is stored before SetActiveDataBase runs, so the derived implementation
			// already sees the new value. A null database passes null as the data source.
			set
				{
				_DataBase = value;
				if (_DataBase != null)
					{
					SetActiveDataBase(_DataBase.DataSource);
					}
				else
					{
					SetActiveDataBase(null);
					}
				}
			}

		[XmlIgnore]
		[ProjectItem]
		[ReportForTest]
		public Specification Specification { get; set; }

		[XmlIgnore()]
		[ProjectItem()]
		public WorkingDrawingsList WorkingDrawingsList { get; set; }

		[XmlIgnore()]
		[ProjectItem()]
		public AppliedDocsList AppliedDocsList { get; set; }

		#endregion

		public Guid Guid
			{
			get
				{
				// Creates an id lazily on first read; assigning Guid.Empty through the setter
				// makes the next read generate a fresh one.
				if (_guid == Guid.Empty)
					{
					_guid = Guid.NewGuid();
					}
				return _guid;
				}

			set { _guid = value; }
			}

		protected abstract void SetActiveDataBase(IDataSource dbSource);

		/// <summary>
		/// The document type of the project's database (a DataBaseDocument of its data assembly).
		/// </summary>
		protected internal abstract Type DataBaseType { get; }

		/// <summary>
		/// Возвращает репорты для автотестов
		/// </summary>
		public virtual List<object> GetReportsForTest()
			{
			// The list mixes types: the project path string, the checks result path string, then
			// whatever the collector returns for this project.
			var res = new List<object>();
			res.Add(this.GetPath());
			res.Add(this.GetChecksResultPath());
			res.AddRange(ReportsForTestsCollector.CollectReports(this));
			return res;
			}

		public virtual void RecalcAllForTest()
			{
				// Checks are run and saved before any report is updated. The two path strings in
				// the list are not IReportUpdater, so the loop skips them.
				DoChecksSilent(this.GetChecksResultPath());
			List<object> reportsForTest = this.GetReportsForTest();
			foreach (object report in reportsForTest)
				{
				if (report is IReportUpdater)
					{
					(report as IReportUpdater).Update();
					}
				}
			}

		private string GetChecksResultPath()
			{
			// For a project file C:\p\a.prj the result is C:\p\ChecksResults.xml. If GetPath
			// returns null, GetDirectoryName yields null and Path.Combine throws
			// ArgumentNullException.
			return System.IO.Path.Combine(System.IO.Path.GetDirectoryName(this.GetPath()), this.checksResultFilePath);
			}

		protected string GetPath()
			{
			// Compares by reference against each workspace project's Object and returns the first
			// match's path. Returns null when this instance is not in the workspace.
			foreach (IProject project in CaeAddin.Studio.Workspace.Projects)
				{
				if (project.Object == this)
					{
					return project.Path;
					}
				}
			return null;
			}

		public virtual List<CaeBaseCheck> RunChecks(bool isSilentMode, AcadNet net = null, bool isShowOnPlanBtn = true)
			{
			// The base implementation hands RunChecker a new empty list and returns that same
			// list.
			return RunChecker(isSilentMode, new List<CaeBaseCheck>(), net, isShowOnPlanBtn);
			}

		/// <summary>
		/// Returns the list instance it was given. With no current project, or with a check window
		/// already open, the list comes back untouched; the error box appears only outside silent
		/// mode.
		/// </summary>
		public static List<CaeBaseCheck> RunChecker(bool isSilentMode, List<CaeBaseCheck> checks, AcadNet net = null, bool isShowOnPlanBtn = true)
			{
			if (CaeApplication.CurProject == null)
				{
				return checks;
				}
			if (CaeModule.CheckService.ChecksStarted)
				{
				if (!isSilentMode)
					{
					GalvaRio.Utils.MessageBox.Show("На другом плане уже открыто окно проверок.", "Ошибка");
					}
				return checks;
				}
			// When no net is supplied, a new one is created and loaded by NetBuilder2D before
			// checking.
			if (net == null)
				{
				net = AcadNet.NewNet();
				ToolwareModule.NetBuilder2D.Load(net, true);
				}
			if (isSilentMode)
				{
				CaeModule.CheckService.DoCheckSilent(net, checks);
				}
			else
				{
				CaeModule.CheckService.DoCheck(net, checks, isShowOnPlanBtn);
				}
			return checks;
			}

		public void DoChecksSilent(string resultFilePath)
			{
			// The list is replaced by its flattened leaves, so only checks without children are
			// written, one record each.
			List<CaeBaseCheck> checks = this.RunChecks(true);

			checks = GetSubChecks(checks);
			var utChecksList = new List<UnitTestResultRecord>();
			foreach(var check in checks)
				{
				var utRes = new UnitTestResultRecord(check);
				utChecksList.Add(utRes);
				}
			TableFile.Save(typeof(UnitTestResultRecord), utChecksList, resultFilePath);
			}

		/// <summary>
		/// Flattens each top-level check in order. Example: A has children B and C, and C has
		/// children D and E; the result is B, D, E.
		/// </summary>
		private List<CaeBaseCheck> GetSubChecks(List<CaeBaseCheck> checks)
			{
			var result = new List<CaeBaseCheck>();
			foreach (var check in checks)
				{
				result.AddRange(GetSubChecks(check));
				}
			return result;
			}

			private List<CaeBaseCheck> GetSubChecks(CaeBaseCheck check)
			{
			var result = new List<CaeBaseCheck>();
			if(check.Children.Count == 0)
				{
				result.Add(check);
				return result;
				}
			foreach (var subCheck in check.Children)
				{
				// Children that are not CaeBaseCheck are dropped, so a check whose children are
				// all of other types contributes nothing.
				var cbsCheck = subCheck as CaeBaseCheck;
				if (cbsCheck != null)
					result.AddRange(GetSubChecks(cbsCheck));
				}
			return result;
			}


		/// <summary>
		/// Количество координатных иерархических разрезов для пути элемента проекта
		/// </summary>
		public int PathCategoryNumber => 3;

		/// <summary>
		/// Both list setters replace the list instance, so the project shares whatever list the
		/// caller passes in.
		/// </summary>
		public List<double> HeightList
			{
			get { return _heightList; }
			set { _heightList = value; }
			}

		public List<double> MountFreqList
			{
			get { return _mountFreqList; }
			set { _mountFreqList = value; }
			}

		}
	}

/*
 * ElCase models a cable branching object: a vertical cable object whose ports are its ScsCableOut
 * children, and whose feeder comes from an ElFiderSlave child. Phase threads are gathered lazily
 * from whatever is connected to its outgoing ports. Each thread is rebound to the incoming cable
 * and to the upstream master, then cached until ClearPhaseThreads empties the cache. The class
 * also sets the default layer, builds the tooltip, binds to a DbElDbCase record, produces one
 * specification row and extends the context menu.
 */
namespace Galmeria.Electrica {
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Design;
	using System.Text;
	using Galmeria.Wpf.PropertyGrid.Editors;
	using Galmeria.Acad;
	using Galmeria.CAE;
	using Galmeria.Data;
	using Galmeria.Data.UI;
	using Galmeria.Electrica.DbObjects;
	using Galmeria.ObjectLib.WireCommon;
	using Galmeria.Reflection;
	using Galmeria.SCS;
	using Galmeria.Studio.Reflection;
	using Galmeria.Utils;
	using Galmeria.Utils.NetLib;
	using CadToolware = Galmeria.Acad.ToolwareModule;
	using CaeModule = Galmeria.CAE.CaeModule;

	/// <summary>
	/// Кабельный разветвитель
	/// </summary>
	[UgoType(3057, Text = "Разветвитель (Электрика)", Version = version)]
	public class ElCase : ScsVerticalCableObject, IPortMaster, IWireThreadObject, IFiderObject, IPortSlave, IPortMasterSlave, IPortArchitecture {
		/// <summary>
		/// Passed to the UgoType attribute as the object's version.
		/// </summary>
		public const int version = 15;

		[SpecField(Text = "Привязка к БД")]
		public DbElDbCase Db {
			get { return DbRef as DbElDbCase; }
		}

		/// <summary>
		/// DbIdType relies on this method, taking the runtime type of the shared empty DbElDbCase
		/// reference.
		/// </summary>
		protected override IDbObject EmptyDbRef() {
			return DbElDbCase.EmptyObjRef;
		}

		/// <summary>
		/// Cache for RequiredPhaseThreads; a null value means the threads have to be collected
		/// again.
		/// </summary>
		ClearableSetNull<List<ElPhaseThread>> _phaseThreads = new ClearableSetNull<List<ElPhaseThread>>(null);
		string _label = "Разветвитель";
		bool _isDoMarking = true;
		bool _isSpec = true;

		#region ctor
		/// <summary>
		/// Label is assigned through its setter, so TitleName also starts as "Разветвитель".
		/// </summary>
		public ElCase() {
			_isSlave = true;
			Label = "Разветвитель";
		}
		#endregion

		/// <summary>
		/// The layer is looked up by the class name "ElCase"; when no layer is configured, the
		/// object keeps whatever layer it already has.
		/// </summary>
		protected override void SetDefaultObjectLayer() {
			var curLayer = CaeModule.SettingsService.LayerSettings.GetLayer(typeof(ElCase).Name);
			if (curLayer == null) {
				 return;
			}
			CadToolware.LayerService.SetObjectLayer(this, curLayer);
		}

		#region IObject realsation
		/// <summary>
		/// Produces three lines: the title, the bound database name and the mounting height in
		/// metres.
		/// </summary>
		public override string GetTooltipString() {
			var builder = new StringBuilder();
			builder.Append(TitleName + "\n");
			builder.Append("БД: " + Db.DbName + "\n");
			builder.Append("H = " + MountingHeight + "м.");
			return builder.ToString();
		}
		#endregion

		#region IScsVerticalCableObject members
		public override bool IsCanAddToObj {
			get { return true; }
		}
		#endregion

		/// <summary>
		/// Numbers the outgoing cables from 1 in child order; with three children the titles become
		/// "Отх. кабель 1", "Отх. кабель 2" and "Отх. кабель 3".
		/// </summary>
		public void RenameCabelOuts() {
			List<ScsCableOut> outs = GetChildren<ScsCableOut>(typeof(ScsCableOut));
			for (int i = 0; i < outs.Count; i++)
				outs[i].TitleName = "Отх. кабель " + (i + 1);
		}

		public override Enum Image {
			get { return ObjectLib.WireCommon.Images.Case; }
		}

		#region PortMaster realization

		/// <summary>
		/// Builds a fresh list of the ScsCableOut children, typed as IPort, on each read.
		/// </summary>
		List<IPort> IPortMaster.PortList {
			get { return GetChildren<IPort>(typeof(ScsCableOut)); }
		}

		bool IPortMaster.IsDictate {
			get { return false; }
		}
		#endregion
		#region IFiderObject realization
		/// <summary>
		/// Returns null when there is no ElFiderSlave child or when its master is not a CaeFider.
		/// </summary>
		public CaeFider GetFider() {
			var fider = GetChild<ElFiderSlave>(typeof(ElFiderSlave));
			if (fider == null)
				return null;
			return fider.Master as CaeFider;
		}

		CaeFider IFiderObject.GetFider() {
			return GetFider();
		}
		#endregion

		#region IWireThreadObject realisation
		private List<ElPhaseThread> PhaseThreads { 
			get { return _phaseThreads.Value; }
			set { _phaseThreads.Value = value; }
		}

		void IWireThreadObject.ClearPhaseThreads() {
			PhaseThreads = null;
		}

		/// <summary>
		/// When there is no feeder, an empty list is returned without being cached, so the next
		/// read tries again. Otherwise the feeder id is the default master. If a ScsCableSlave
		/// child has a master, the cable id becomes that master's id and the master id becomes the
		/// cable's parent object.
		/// </summary>
		List<ElPhaseThread> IWireThreadObject.RequiredPhaseThreads {
			get {
				if (PhaseThreads != null) 
					return PhaseThreads;
				var fider = GetFider();
				if (fider == null)
					return new List<ElPhaseThread>();
				var masterId = fider.AcId;
				// The default GlobalId is kept as the cable id when no incoming cable is attached.
				GlobalId cableId = new GlobalId();

				var kabel = GetChild<ScsCableSlave>(typeof(ScsCableSlave));
				if (kabel != null && kabel.Master != null) {
					cableId = kabel.Master.AcId;
					masterId = kabel.Master.ParentObject.AcId;
				}
				
				PhaseThreads = GetSlaveThreads(cableId, masterId);
				return PhaseThreads;
			}
		}

		/// <summary>
		/// Walks every port that is an AcadObject and every slave on it. Each slave owner that is
		/// an IWireThreadObject is asked for its own RequiredPhaseThreads, so the collection
		/// recurses down the connected tree. Every returned thread is copied before its fields are
		/// changed, and the copies are merged through ElPhaseThreadColl.AppendThread.
		/// </summary>
		List<ElPhaseThread> GetSlaveThreads(GlobalId cableId, GlobalId masterId) {
			var threadColl = new ElPhaseThreadColl();
			var ports = (this as IPortMaster).PortList;
			foreach(var port in ports) {
				if (port is AcadObject) {
					foreach(var slave in port.Slaves) {
						var wireThreads = slave.SlaveOwner as IWireThreadObject;
						if (wireThreads != null) {
							var threads = wireThreads.RequiredPhaseThreads;
							foreach(var thread in threads) {
								var newThread = new ElPhaseThread(thread.SourceId, thread.CabelId, thread.Phase);
								// A thread that starts at this case is re-attributed to the
								// upstream master. For example, a downstream thread whose SourceId
								// equals this AcId gets SourceId = masterId. The cable id is
								// replaced on every thread.
								if (thread.SourceId == AcId)
									newThread.SourceId = masterId;
								newThread.CabelId = cableId;
								threadColl.AppendThread(newThread);
							}
						}
					}
				}
			}
			return threadColl.PhaseThreads;
		}
		#endregion

		/// <summary>
		/// Collects every AcadObject slave across all ports into a new list, keeping duplicates if
		/// a slave appears on several ports.
		/// </summary>
		List<AcadObject> CaseSlaves {
			get {
				List<AcadObject> slaves = new List<AcadObject>();
				var ports = (this as IPortMaster).PortList;
				foreach(var port in ports) {
					foreach(var slave in port.Slaves) {
						if (slave is AcadObject)
							slaves.Add(slave as AcadObject);
					}
				}
				return slaves;
			}
		}

		public override bool IsSingleOut {
			get { return false; }
		}

		bool IPortMaster.IsPortExpandable {
			get { return true; }
		}

		/// <summary>
		/// Позиция (Маркировка)
		/// </summary>
		[UgoProperty]
		[Reflection.Property(Text = "Позиция (Маркировка)", Category = CommonCategories.Characteristic)]
		[Reflection.PropertyOrder(99)]
		public override string Label {
			get { return _label; }
			// Keeps TitleName equal to the label.
			set {
				_label = value;
				TitleName = value;
			}
		}

		/// <summary>
		/// Автоматическая маркировка
		/// </summary>
		[UgoProperty(DefValue = true)]
		[Reflection.Property(Text = "Автоматическая маркировка", Category = CommonCategories.Characteristic)]
		[Reflection.PropertyOrder(100)]
		public override bool IsDoMarking {
			get { return _isDoMarking; }
			set { _isDoMarking = value; }
		}

		public override string Category {
			get { return "Разветвитель"; }
		}

		/// <summary>
		/// The label is green when a feeder is attached and magenta otherwise.
		/// </summary>
		Galmeria.Utils.CwColor IPortSlave.TextColor {
			get {
				if (GetFider() != null)
					return CwColors.Green;
				return CwColors.Magenta;
			}
		}

		/// <summary>
		/// Привязка к БД
		/// </summary>
		[UgoProperty]
		[Reflection.Property(Text = "Привязка к БД", Category = CommonCategories.Characteristic)]
		[Reflection.PropertyOrder(110)]
		[Reflection.PropPageButton(Text = "Привязка к БД", Icon = Data.Images.dbs, HandlerType = typeof(DbIdEditorButtonHandler))]
		[RefreshProperties(RefreshProperties.All)]
		[TypeConverter(typeof(DbIdConverter))]
		[Editor(typeof(DbIdEditor<DbIdEditorButtonHandler>), typeof(UITypeEditor))]
		public override int DbId {
			get { return _dbId; }
			set { _dbId = value; }
		}
		private int _dbId;

		public Type DbIdType {
			get {
				return (EmptyDbRef()).GetType();
			}
		}

		protected override int GetDbId() {
			return DbId;
		}

		/// <summary>
		/// Returns a new single-item list on each read: one ElDbCase row carrying this DbId with
		/// SpecCount 1.
		/// </summary>
		public override List<IDbSpecificationObject> ChildReportObjects {
			get {
				var result = new List<IDbSpecificationObject>();
				var reportObj = new ElDbCase();
				reportObj.DbId = DbId;
				reportObj.SpecCount = 1;
				result.Add(reportObj);
				return result;
			}
		}

		/// <summary>
		/// Выводить в спецификацию
		/// </summary>
		[Reflection.Property(Text = "Выводить в спецификацию", Category = CommonCategories.Characteristic)]
		[Reflection.PropertyOrder(190)]
		[UgoProperty]
		public override bool IsSpec {
			get { return _isSpec; }
			set { _isSpec = value; }
		}

		/// <summary>
		/// The base commands are added first; the grooming commands are added only for the COMMON
		/// menu.
		/// </summary>
		public override void AppendMnuCommands(ContextMnuCommandType menuType) {
			base.AppendMnuCommands(menuType);

			if (menuType == ContextMnuCommandType.COMMON) {
				ElGroomingAppendMenu.AppendMnuCommands(this);
			}
		}
	}
}

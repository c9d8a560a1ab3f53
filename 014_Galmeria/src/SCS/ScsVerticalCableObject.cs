/*
 * Serves as the abstract base for vertical cable trace segments, combining port master and slave
 * roles, specification output, building location marks and cable-train handling. The constructor
 * creates a WireSegmentsContainer bound to this object, and every cable-train member (route and
 * user cables, canal volumes and spaces, grooming, volume attachment) passes its call straight to
 * that container. Cable outputs, inputs and specification children come from the feeders when the
 * instance also implements ICaeSubFiderObjects; otherwise they come from its own child objects.
 * The typical utility set is loaded from the database by DbUtilityId on first read and cached
 * until the id changes. Context menu commands are added only for the common menu, and which ones
 * depend on the feeders found.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Galmeria.Data;
using Galmeria.Data.UI;
using Galmeria.Acad;
using Galmeria.Studio;
using Galmeria.Electrica;
using Galmeria.CAE;
using Galmeria.Utils;
using Galmeria.Kit;
using Galmeria.Reflection;
using Galmeria.Studio.DocCore;
using Galmeria.Utils.NetLib;

#region namespace SCS
namespace Galmeria.SCS
{
    #region SCS.ScsVerticalCableObject
    /// <summary>
    /// Вертикальный участок кабеля
    /// </summary>		
    [SpecTableRoot]
    [NoteTable(Text = "Трасса: Вертикальный участок")]
    public abstract class ScsVerticalCableObject :
        AcadVerticalTraceObject,
        ICableSupplyObject,
        INetObject,
        IRoomSlave,
        IPortSlave,
        IPortMasterSlave,
        IPortArchitecture,
        IDbSpecificationObject,
        IDbIdProvider,
        ICaeStandartUtilitySet,
        ICaePersonalUtilitySet,
        IStructureCompose,
        IBuildingInfoMark,
        IScsWireTraceSegment,
        ILabeledObject,
        IControlPortObject,
        IObjectContextMnuCommandProvider
    {
        #region preset
        /// <summary>
        /// The stored format version of this type.
        /// </summary>
        public const int version = 11;

        /// <summary>
        /// The container must exist before any IScsWireTraceSegment member is used, because those
        /// members dereference WireSegmentContainer without a null check.
        /// </summary>
        public ScsVerticalCableObject()
        {
            _isSlave = true;
			_wireSegmentContainer.Value = new WireSegmentsContainer(this);
			_isRemaningContent = false;
        }

        public override void OnSave(IWsWoWrapper wo)
        {
            base.OnSave(wo);
            // The tooltip is the base text followed by one line for each fitting's database name.
            // Example: fittings "A" and "B" add "\nA\nB".
            wo.TooltipString = GetTooltipString() + GetFittingTooltip();
        }
        protected override AcadTraceVirtual CreateVirtualTraceSegment()
        {
            // Virtual segments of this trace are created as ScsTraceSegment.
            return new ScsTraceSegment();
        }

        #region SetDefMountingHeight
        protected void SetDefMountingHeight(Type objType)
        {
            // The height record is looked up by the type's simple name. When no record exists,
            // MountingHeight is left unchanged.
            CaeDefHeightRecord heightRecord = CaeModule.HeightManager.GetHeightRecord(objType.Name);
            if (heightRecord == null)
                return;

            MountingHeight = heightRecord.Height;
        }
        #endregion

        private string GetFittingTooltip()
        {
            string tooltip = string.Empty;
            foreach (AcadDbData fitting in FittingsInTrace)
                tooltip = tooltip + "\n" + fitting.Db.DbName;

            return tooltip;
        }

        private List<AcadDbData> FittingsInTrace
        {
            // Children are filtered by the IFittingDataObject interface but returned as
            // AcadDbData, so GetFittingTooltip can read each one's Db name.
            get { return GetChildren<AcadDbData>(typeof(IFittingDataObject)); }
        }
        #endregion

        #region Code
        public override void Attach(IWsWoWrapper wo)
        {
            base.Attach(wo);
            // Position is copied from the wrapper's center after the base attach has run.
            Position = wo.Center;
        }
        #region ISlave
        public virtual string Category { get { return ""; } }
        public virtual int RoomIndex { get { return -1; } set { } }
        public virtual string SlaveName { get { return TitleName; } }

        public virtual string SlaveDbName
        {
            get
            {
                // When a database reference exists, its name is used even if it is empty, in which
                // case the result is an empty string. TitleName is used only when there is no
                // reference at all.
                if (((IRefToDb)this).RefToDb != null)
                {
                    string dbName = ((IRefToDb)this).RefToDb.DbName;
                    if (string.IsNullOrEmpty(dbName))
                        return string.Empty;
                    return dbName;
                }

                return TitleName;
            }
        }

        public virtual object SlaveOwner { get { return this; } }
        CwColor IPortSlave.TextColor { get { return CwColors.Black; } }

        #endregion

        /// <summary>
        /// Признак того, что оборудование встречается в спецификации единично
        /// </summary>
        public abstract bool IsSpec { get; set; }

        /// <summary>
        /// Признак того, что оборудование имеет только один выход
        /// </summary>
        public virtual bool IsSingleOut
        {
            get
            {
                // An object that holds several feeders through ICaeSubFiderObjects has more than
                // one output, so it reports false.
                if (this is ICaeSubFiderObjects)
                    return false;
                return true;
            }
        }

        /// <summary>
        /// Признак того, что оборудование имеет только один вход
        /// </summary>
        public virtual bool IsSingleSlave
        {
            get
            {
                if (this is ICaeSubFiderObjects)
                    return false;
                return true;
            }
        }

        /// <summary>
        /// Выход кабеля
        /// </summary>
        public virtual List<ScsCableOut> CabelOuts
        {
            get
            {
                // For an object with feeders, a new list gathers the outputs of each feeder that
                // implements ICableSupplyObject, and other feeders are skipped. Otherwise the
                // object's own ScsCableOut children are returned.
                if (this is ICaeSubFiderObjects)
                {
                    List<ScsCableOut> outs = new List<ScsCableOut>();
                    List<IFiderObject> fiders = (this as ICaeSubFiderObjects).FiderObjects;
                    foreach (IFiderObject fider in fiders)
                    {
                        if (fider is ICableSupplyObject)
                            outs.AddRange((fider as ICableSupplyObject).CabelOuts);
                    }
                    return outs;
                }

                return GetChildren<ScsCableOut>(typeof(ScsCableOut));
            }
        }

        /// <summary>
        /// Вход кабеля
        /// </summary>
        public virtual List<ScsCableSlave> CabelSlaves
        {
            get
            {
                // Gathers inputs by the same rule as CabelOuts, using ScsCableSlave children in
                // place of outputs.
                if (this is ICaeSubFiderObjects)
                {
                    List<ScsCableSlave> slaves = new List<ScsCableSlave>();
                    List<IFiderObject> fiders = (this as ICaeSubFiderObjects).FiderObjects;
                    foreach (IFiderObject fider in fiders)
                    {
                        if (fider is ICableSupplyObject)
                            slaves.AddRange((fider as ICableSupplyObject).CabelSlaves);
                    }
                    return slaves;
                }

                return GetChildren<ScsCableSlave>(typeof(ScsCableSlave));
            }
        }

        /// <summary>
        /// Проверить прибор на возможность стоять в начале тягового участка кабеля
        /// отлавливает случай разветвительных коробок
        /// </summary>
        public virtual bool IsTrainMaster
        {
            get { return true; }
        }

        /// <summary>
        /// Осуществляет поиск кабеля сети слаботочки в типовой комплектации устройства
        /// связной коммуникации
        /// </summary>
        public virtual AcadObject GetCabelInDevice(GlobalId cabelId)
        {
            return this;
        }

        /// <summary>
        /// Объекты соответствующие этому свойству - являются оборудованием и
        /// содержат типовую комплектацию менеджера электрики
        /// При углублении трассы, объект с этим свойством становится
        /// концом эл. трассы
        /// </summary>
        public virtual bool IsLeafObject
        {
            get { return true; }
        }

        public virtual bool IsCaseObject
        {
            get { return false; }
        }
        /// <summary>
        /// Автоматическое формирование состава обозначения
        /// </summary>
        public virtual List<IDbSpecificationObject> ChildReportObjects
        {
            get
            {
                // Fittings that are also specification objects come first. For each feeder,
                // ElCableSpecCollector then adds its wire data to the same list.
                List<IDbSpecificationObject> objects = new List<IDbSpecificationObject>();

                List<IFittingDataObject> fittings = base.GetChildren<IFittingDataObject>(typeof(IFittingDataObject));
                foreach (IFittingDataObject fitObj in fittings)
                {
                    if (fitObj is IDbSpecificationObject)
                        objects.Add(fitObj as IDbSpecificationObject);
                }

                if (this is ICaeSubFiderObjects)
                {
                    List<CaeFider> fiders = (this as ICaeSubFiderObjects).Fiders;
                    foreach (CaeFider fider in fiders)
                        ElCableSpecCollector.CreateWireData(fider, objects);
                }

                return objects;
            }
        }
        #region SpecCount

        /// <summary>
        /// Each instance counts as one unit in the specification unless this is changed.
        /// </summary>
        private double _specCount = 1;

        [SpecField(Text = "Количество, шт.")]
        public double SpecCount
        {
            get
            {
                return _specCount;
            }
            set
            {
                _specCount = value;
            }
        }
        #endregion

        #region DbUtility
        private ClearableSetNull<DbUtilitySet> _dbUtility = new ClearableSetNull<DbUtilitySet>(null);
        private int _dbUtilityId = -1;

        [PropertyOrder(122)]
        public DbUtilitySet DbUtility
        {
            get
            {
                // A negative id means no utility set is bound, so no lookup is made. A failed
                // lookup leaves the cache empty, and the next read tries again.
                if (_dbUtility.Value == null && _dbUtilityId >= 0)
                {
                    IDataObject dataObject = ToolwareModule.DatabaseProxy.GetDataObject(DbUtilityIdType, DbUtilityId);
                    if (dataObject != null)
                        _dbUtility.Value = dataObject.Object as DbUtilitySet;
                }
                return _dbUtility.Value;
            }
        }

        [Property(Text = "Типовая комплектация", Category ="Типовая комплектация", EditorType = typeof(DbIdEditorModal))]
        [UgoProperty]
        [TypeConverter(typeof(DbIdConverter))]
        [PropertyOrder(122)]
        public int DbUtilityId
        {
            get
            {
                return _dbUtilityId;
            }
            set
            {
                _dbUtilityId = value;
                // The cache is cleared so that the next DbUtility read loads the set for the new
                // id.
                _dbUtility.Value = null;
            }
        }

        public Type DbUtilityIdType
        {
            get
            {
                // Each read creates a new instance of PersonalUtilityType only to ask for its
                // database set type. This requires a public parameterless constructor. The result
                // is null when the type is not an AcadUtilitySet.
                AcadUtilitySet aus = Activator.CreateInstance(PersonalUtilityType) as AcadUtilitySet;
                if (aus != null)
                    return aus.GetDbUtilitySetType();
                return null;
            }
        }

		/// <summary>
		/// Subclasses may override this to choose another utility set type; it also decides
		/// DbUtilityIdType.
		/// </summary>
		public virtual Type PersonalUtilityType
		{
			get
			{ 
				return typeof(CaeMaterialUtilitySet); 
			}	
		}

		public AcadUtilitySet PersonalUtility
		{
			get	
			{
				// Returns the child of type AcadUtilitySet, separate from the DbUtility cached
				// from the database.
				return GetChild<AcadUtilitySet>(typeof(AcadUtilitySet));
			}
		}
        #endregion

        #region CableTrain
        public virtual bool IsCanAddToObj 
        {
            // Every cable-train permission in this region is false here; subclasses override the
            // ones they allow.
            get
            {
                return false;
            }
        }

        public virtual bool IsCanDownObj 
        {
            get
            {
                return false;
            }
        }

        public virtual bool IsCanReplaceObj 
        {
            get
            {
                return false;
            }
        }

		public virtual bool IsCanRemoveObj
        {
            get
			{
				return false;
			}
        }

		public virtual bool IsCanUpObj
        {
            get
            {
				return false;
			}
        }
        #endregion
        #region IBuildingInfoMark
        ScsRoomContour IBuildingInfoMark.RoomObj
        {
            get
            {
                // Room and floor are reached only through the IBuildingInfoMark interface and are
                // stored in the clearable holders declared below.
                return _roomObj.Value;
            }
            set
            {
                _roomObj.Value = value;
            }
        }

        ScsFloorContour IBuildingInfoMark.FloorObj
        {
            get
            {
                return _floorObj.Value;
            }
            set
            {
                _floorObj.Value = value;
            }
        }
        /// <summary>
        /// The holders start empty until the building info is assigned.
        /// </summary>
        private ClearableSetNull<ScsRoomContour> _roomObj = new ClearableSetNull<ScsRoomContour>(null);
        private ClearableSetNull<ScsFloorContour> _floorObj = new ClearableSetNull<ScsFloorContour>(null);

        /// <summary>
        /// Each marking field below starts as an empty string, not null, until something sets it.
        /// </summary>
        private string _NumberInProjectMark = "";
        [MarkableAttribute("№ сквозной")]
        public virtual string NumberInProjectMark
        {
            get
            {
                return _NumberInProjectMark;
            }
            set
            {
                _NumberInProjectMark = value;
            }
        }

        private string _BuildinkMark = "";
        [MarkableAttribute("№ здания")]
        public string BuildinkMark
        {
            get
            {
                return _BuildinkMark;
            }
            set
            {
                _BuildinkMark = value;
            }
        }

        private string _FloorMark = "";
        [MarkableAttribute("№ этажа")]
        public string FloorMark
        {
            get
            {
                return _FloorMark;
            }
            set
            {
                _FloorMark = value;
            }
        }

        private string _RoomMark = "";
        [MarkableAttribute("№ помещения")]
        public string RoomMark
        {
            get
            {
                return _RoomMark;
            }
            set
            {
                _RoomMark = value;
            }
        }

        private string _NumberInBuildingMark = "";
        [MarkableAttribute("№ в здании")]
        public string NumberInBuildingMark
        {
            get
            {
                return _NumberInBuildingMark;
            }
            set
            {
                _NumberInBuildingMark = value;
            }
        }


        private string _NumberInFloorMark = "";
        [MarkableAttribute("№ на этаже")]
        public string NumberInFloorMark
        {
            get
            {
                return _NumberInFloorMark;
            }
            set
            {
                _NumberInFloorMark = value;
            }
        }

        private string _NumberInRoomMark = "";
        [MarkableAttribute("№ в помещении")]
        public string NumberInRoomMark
        {
            get
            {
                return _NumberInRoomMark;
            }
            set
            {
                _NumberInRoomMark = value;
            }
        }
        #endregion
        #region cable train

		/// <summary>
		/// Created empty here; its value is assigned in the constructor.
		/// </summary>
		private ClearableEmptyWithoutDefCtor<WireSegmentsContainer> _wireSegmentContainer = new ClearableEmptyWithoutDefCtor<WireSegmentsContainer>(null);

		/// <summary>
		/// Линии образующие участок кабеля
		/// </summary>
		[NoteField(Text = "Кабели")]
		public WireSegmentsContainer WireSegmentContainer
		{
			get { return _wireSegmentContainer.Value; }
		}

		/// <summary>
		/// Пользовательски-специальные кабели
		/// </summary>
		[UgoProperty(PrpType = PropertyType.CollectionData, ItemType = typeof(ScsCustomUserCable))]
		public List<ScsCustomUserCable> UserCables
		{
			// Returns the container's own list, so changes made through it change the container.
			get { return WireSegmentContainer.UserCables; }
		}

		/// <summary>
		/// Объемное тело - вид прокладки кабеля
		/// </summary>
		[UgoProperty(PrpType = PropertyType.CollectionData, ItemType = typeof(ScsCanalVolume))]
		public List<ScsCanalVolume> CanalVolumes
		{
			get { return WireSegmentContainer.CanalVolumes; }
		}

		/// <summary>
		/// Часть: прокладки кабеля, занимающая пространство
		/// </summary>
		[UgoProperty(PrpType = PropertyType.CollectionData, ItemType = typeof(ScsCanalSpace))]
		public List<ScsCanalSpace> CanalSpaces
		{
			get { return WireSegmentContainer.CanalSpaces; }
		}

		/// <summary>
		/// Кабель(марка, сечение, маркировка, группа)
		/// </summary>
		[UgoProperty(PrpType = PropertyType.CollectionData, ItemType = typeof(ScsSegmentCable))]
		public List<ScsSegmentCable> RouteCables
		{
			get { return WireSegmentContainer.RouteCables; }
		}

		#region IScsWireTraceSegment members
		public void Reset(ApplicationTypeEnum appType, CableTypeEnum conType)
		{
			WireSegmentContainer.Reset(appType, conType);
		}

		public void Clear(ApplicationTypeEnum appType, CableTypeEnum conType)
		{
			WireSegmentContainer.Clear(appType, conType);
		}

		public bool Clear()
		{
			return WireSegmentContainer.Clear();
		}

		public ScsSegmentCable AppendCable(ApplicationTypeEnum appType,
			CableTypeEnum conType, int segId, GlobalId masterId, GlobalId outId, IDbCable cable, int cableCount)
		{
			return WireSegmentContainer.AppendCable(appType, conType, 
				segId, masterId, outId, cable, cableCount);
		}

		public void AppendUserCable(ApplicationTypeEnum appType,
			CableTypeEnum conType, GlobalId masterId, GlobalId outId)
		{
			WireSegmentContainer.AppendUserCable(appType, conType, masterId, outId);
		}

		public ScsCustomUserCable GetUserCable(ApplicationTypeEnum appType,
			CableTypeEnum conType, GlobalId masterId, GlobalId outId)
		{
			// A found user cable is given this segment's AcId as its SegId before it is returned;
			// a missing one gives null.
			ScsCustomUserCable wire = WireSegmentContainer.GetUserCable(appType, conType, masterId, outId);
			if (wire != null)
				wire.SegId = AcId;
			return wire;
		}

		public void RemoveUserCable(ApplicationTypeEnum appType,
			CableTypeEnum conType, GlobalId masterId, GlobalId outId)
		{
			WireSegmentContainer.RemoveUserCable(appType, conType, masterId, outId);
		}

		public GroomingItem DoGrooming()
		{
			return WireSegmentContainer.DoGrooming();
		}

		public List<GroomingCableGroup> GetGroomingCableGroups()
		{
			return WireSegmentContainer.GetGroomingCableGroups();
		}

		/// <summary>
		/// Информация о объемном теле - виде прокладки
		/// </summary>
		[UgoProperty]
		public ScsCableVolumeAttachment CableVolumeAttachment
		{
			// Both reading and writing go directly to the container.
			get { return WireSegmentContainer.CableVolumeAttachment; }
			set { WireSegmentContainer.CableVolumeAttachment = value; }
		}

		/// <summary>
		/// Кабельный короб
		/// </summary>
		public ScsCanal Canal
		{
			get { return WireSegmentContainer.Canal; }
		}

		#region UI
		[SpecField(Text = "Список групп")]
		public List<ElGroupSegment> GroupSegments
		{
			get
			{
				// Without a canal there are no group segments, and a new empty list is returned.
				if (Canal == null)
					return new List<ElGroupSegment>();

				return Canal.GetChildren<ElGroupSegment>(typeof(ElGroupSegment));
			}
		}
		#endregion
		#endregion

		#endregion
		#endregion

		#region ILabeledObject Members
		string ILabeledObject.Marking
		{
			// The marking used by ILabeledObject is the same value as Label.
			get { return Label; }
			set { Label = value; }
		}
		#endregion

		#region IPortArchitecture Members
		/// <summary>
		/// Subclasses decide which database binding DbId stands for.
		/// </summary>
		public abstract int DbId
        {
            get;
            set;
        }
		#endregion
		#region IObjectContextMnuCommandProvider Members
		public virtual void AppendMnuCommands(ContextMnuCommandType menuType)
		{
			// Only the common menu gets commands; any other menu type adds nothing.
			if (menuType == ContextMnuCommandType.COMMON)
			{
				ConnectingsAppender.AppendMnuCommands(this);
				ScsWireCommonModule.ControlCableMaster.AppendConnectingMasterMenu(this);

				// An object with feeders gets the router command only when it has at least one
				// feeder. An IFidersShell gets it unconditionally. Because of the else-if, an
				// object implementing both follows the first branch.
				if (this is ICaeSubFiderObjects)
				{
					List<CaeFider> fiders = (this as ICaeSubFiderObjects).Fiders;
					if (fiders.Count > 0)
					{
						ElWireRouterMnuCommand.AppendMnuCommand();
					}
				}
				else if (this is IFidersShell)
				{
					ElWireRouterMnuCommand.AppendMnuCommand();
				}

				// The grooming and build-train commands follow the router command and are added
				// for every common menu.
				ObjectLib.WireCommon.ElGroomingAppendMenu.AppendMnuCommands(this);

                ElBuildTrainAdapter.AppendMnuCommands(this);
			}
		}
		#endregion
		#region IPortMasterSlave Members
		/// <summary>
		/// Each subclass keeps its own storage for this flag.
		/// </summary>
		public abstract bool IsDoMarking { get; set; }
		#endregion
	}
	#endregion
}
#endregion

using System;
using System.Collections.Generic;

using Galmeria.CAE;
using Galmeria.Acad;
using Galmeria.Studio.Tree;
using Galmeria.Utils;
using Galmeria.Utils.NetLib;
using Galmeria.Electrica;
using Galmeria.Studio.DocCore;
using Galmeria.Data;
using Galmeria.Reflection;

namespace Galmeria.SCS
{
    #region DbProperty declaration
    // Attribute metadata registers the class for specification and note tables and for UGO type
    // 2004; the UgoType version comes from the version constant below, so changing that constant
    // changes the version the attribute reports.
    [SpecTable(Text = "Монтажный шкаф", Category = "Оборудование распределительного узла")]
    [NoteTable(Text = "Монтажные шкафы")]
    [UgoType(2004, Text = "Монтажный шкаф (Панели )", Version = version)]
    #endregion
    [Serializable]
    public class ScsShellDistr : ScsShell, IScsShell, 
                                           IStretchObject, IRoomSlave,
                                           IPortSlave, IPortMaster, IPortMasterSlave, IPortArchitecture,
                                           IContextMenuItemsProvider, IRoomSlavePortsProvider,
                                           IContainerMenuItemsProvider, IObjectContextMnuCommandProvider, ICaeSubFiderObjects, IFidersShell, IMasterDeviceNumberProvider, IOpsSchemaObject, IBusDevice, IAcadVerticalTrace
    {
        public const int version = 16;

        #region DbProperty definition

        [SpecField(Text = "Привязка к БД")]
        public DbObjects.DbScsShellDistr Db
        {
            get
            {
                return DbRef as DbObjects.DbScsShellDistr;
            }
        }

        protected override Data.IDbObject EmptyDbRef()
        {
            return DbObjects.DbScsShellDistr.EmptyObjRef;
        }
        #endregion

        public delegate void AutoConnectShellDistrProc(ScsShellDistr shell);

        /// <summary>
        /// Process-wide hook for automatic distribution; it starts empty and OnAutoDistributeShell
        /// calls it only when a delegate has been assigned.
        /// </summary>
        public static ClearableEmptyWithoutDefCtor<AutoConnectShellDistrProc> AutoConnectShellDistr = new ClearableEmptyWithoutDefCtor<AutoConnectShellDistrProc>(null);

        /// <summary>
        /// Slot map rebuilt by FillCellStructure: element i describes slot i + 1 and holds the
        /// panel occupying it, or null for a gap.
        /// </summary>
        private ClearableList<ScsPanel> _arrPanels = new ClearableList<ScsPanel>();
        private bool _IsStretchPrp = true;
        private int _shellIndex;

        #region Constructor

        /// <summary>
        /// Sets the base flags so that content is not kept on removal and the shell acts as a
        /// slave, not a master.
        /// </summary>
        public ScsShellDistr()
            : base()
        {
            _isRemaningContent = false;
            _isMaster = false;
            _isSlave = true;            
        }

        #endregion  Constructor

        protected override void SetDefaultObjectLayer()
        {
            // The layer is looked up by the class name; when settings define no such layer, the
            // object keeps whatever layer it already has.
            AcadSystemLayer layer = CaeModule.SettingsService.LayerSettings.GetLayer(typeof(ScsShellDistr).Name);
            if (layer == null)
                return;
            ToolwareModule.LayerService.SetObjectLayer(this, layer);
        }

        #region Implementation of IAcadObject

        public override string GetTooltipString()
        {
            // The tooltip has a first line with the label and the database name, then one line per
            // panel title; Db is dereferenced without a null check here.
            string tooltip = "Шкаф: " + Label
                           + " (" + Db.DbName + ")\n";
            foreach (ScsPanel panel in PanelList)
            {
                tooltip += panel.TitleName + "\n";
            }
            return tooltip;
        }

        public static IShellGroupCreator GroupDefaultValueSetter = null;


        #endregion

        protected override string ContentNameDefault
        {
            get
            {
                return "Шелл";
            }
        }

        #region Panels and Slots


        /// <summary>
        /// Rebuilds the slot map from the current child panels and skips any panel with a slot
        /// number of zero or less. Each panel first pads the gap since the previous panel with
        /// nulls, then fills its own SlotSize entries. For example, a panel at slot 3 of size 2 and
        /// a panel at slot 6 of size 1 give [null, null, P, P, null, Q], with a Count of 6. Gaps
        /// are only padded when panels come in ascending slot order.
        /// </summary>
        private void FillCellStructure()
        {
            ArrPanels.Clear();

            int slotNum = 1;
            List<ScsPanel> panels = GetChildren<ScsPanel>(typeof(ScsPanel));
            foreach (ScsPanel panel in panels)
            {
                if (0 >= panel.SlotNumber)
                    continue;
                int panelslot = panel.SlotNumber;
                for (int j = slotNum; j < panelslot; j++)
                    ArrPanels.Add(null);
                for (int j = panelslot; j < panelslot + panel.Db.SlotSize; j++)
                    ArrPanels.Add(panel);
                slotNum = panelslot + panel.Db.SlotSize;
            }
        }

        /// <summary>
        /// Returns the first slot after the last occupied one. For the map [null, null, P, P, null,
        /// Q] this is 6 + 1 = 7, and with no panels it is 1.
        /// </summary>
        public int LastFreeCellIndex
        {
            get
            {
                FillCellStructure();
                return (ArrPanels.Count + 1);
            }
        }

        /// <summary>
        /// Slots are 1-based. Any position past the mapped range counts as free whatever the size.
        /// A range that starts inside the map and runs past its end is rejected. With the six-entry
        /// map above, pos 5 and size 1 is free, pos 5 and size 2 hits Q at index 5 and fails, and
        /// pos 6 and size 2 fails because 8 &gt; 7.
        /// </summary>
        public bool IsSlotPosFree(int pos, int size)
        {
            FillCellStructure();
            if (pos < 1)
                return false;
            if (pos > ArrPanels.Count)
                return true;
            if (pos + size > ArrPanels.Count + 1)
                return false;
            for (int i = pos - 1; i < pos + size - 1; i++)
            {
                if (ArrPanels[i] != null)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Inserts the panel before the first content panel whose slot is equal to or higher than
        /// its own, so panels stay in ascending slot order; with no such panel it is appended. The
        /// object is saved on both paths.
        /// </summary>
        public void InsertScsPanel(ScsPanel panel)
        {
            for (int i = 0; i < ContentList.Count; i++)
            {
                ScsPanel cntPanel = ContentList[i] as ScsPanel;
                if (cntPanel != null && cntPanel.SlotNumber >= panel.SlotNumber)
                {
                    ContentList.Insert(i, panel);
                    SaveMe();
                    return;
                }
            }
            ContentList.Add(panel);

            SaveMe();
        }

        public List<ScsPanel> PanelList
        {
            get
            {
                return GetChildren<ScsPanel>(typeof(ScsPanel));
            }
        }

        /// <summary>
        /// Collects each direct child panel followed by its InnerPanels, so nested panels appear
        /// right after their owner in the list.
        /// </summary>
        public List<ScsPanel> RecursivePanelList
        {
            get
            {
                List<ScsPanel> panels = new List<ScsPanel>();
                List<ScsPanel> childPanels = GetChildren<ScsPanel>(typeof(ScsPanel));
                foreach (ScsPanel panel in childPanels)
                {
                    panels.Add(panel);
                    panels.AddRange(panel.InnerPanels);
                }
                return panels;
            }
        }

        #endregion

        #region Object UGO properties

        [Reflection.PropertyOrder(120)]
        [UgoProperty]
        [Reflection.Property(Text = "Номер на этаже", Category = "1. Характеристики")]
        public int ShellIndex
        {
            get { return _shellIndex; }
            set { _shellIndex = value; }
        }
		
        /// <summary>
        /// Uses the label as the description, the same value MasterDeviceNumber returns.
        /// </summary>
        public string DescriptionName
        {
            get { return Label; }
        }

        #endregion

        #region Restriction of operation performing with the AcadObject

        /// <summary>
        /// The shell accepts children but refuses removal, reordering and replacement through these
        /// restriction flags.
        /// </summary>
        public override bool IsCanAddToObj
        {
            get
            {
                return true;
            }
        }

        public override bool IsCanRemoveObj
        {
            get
            {
                return false;
            }
        }

        public override bool IsCanUpObj
        {
            get
            {
                return false;
            }
        }

        public override bool IsCanDownObj
        {
            get
            {
                return false;
            }
        }

        public override bool IsCanReplaceObj
        {
            get
            {
                return false;
            }
        }
        #endregion

        #region Map the DbObject with VisualObject

        public override Enum Image
        {
            get
            {
                return Galmeria.ObjectLib.WireCommon.Images.ShellDistr;
            }
        }
        #endregion

        /// <summary>
        /// Reads through the ClearableList wrapper; only FillCellStructure fills it, so it is
        /// current only right after that call.
        /// </summary>
        private List<ScsPanel> ArrPanels
        {
            get
            {
                return _arrPanels.Value;
            }
        }

        #region Other

        /// <summary>
        /// Highlighting is delegated to the static ShellResolver; when none is registered, the
        /// incoming highlight info is returned unchanged.
        /// </summary>
        public ConnectHighlightInfo GetHighlightShellInfo(AcadObject activePanel, ConnectHighlightInfo hlArg)
        {
            if (ShellResolver != null)
                return ShellResolver.GetHighlightShellInfo(activePanel, hlArg, this);
            return hlArg;
        }
        #endregion

        #region IPortSlave
        string CAE.IPortSlave.SlaveName
        {
            get
            {
                return TitleName;
            }
        }

        string CAE.IPortSlave.SlaveDbName
        {
            get
            {
                return Db.DbName;
            }
        }

        object CAE.IPortSlave.SlaveOwner
        {
            get
            {
                return this;
            }
        }
        #endregion

        #region IRoomSlave Members

        Point3d IRoomSlave.Position
        {
            get { return base.Position; }
        }

        string IRoomSlave.Category
        {
            get { return "Монтажные шкафы"; }
        }

        /// <summary>
        /// The shell is never bound to a room index: the getter returns -1 and the setter discards
        /// the value.
        /// </summary>
        int IRoomSlave.RoomIndex
        {
            get
            {
                return -1;
            }
            set
            {
            }
        }
        #endregion

        #region IPortSlave
        CwColor IPortSlave.TextColor
        {
            get
            {
                // The text colour comes from the resolver when one is registered and falls back to
                // green otherwise.
                if (ShellResolver != null)
                    return ShellResolver.RoomTextColor(this);
                return CwColors.Green;
            }
        }
        #endregion

        #region IPortMaster
        /// <summary>
        /// Only panels that set ShowPanelInConnectionSevice are exposed as ports; the list is
        /// rebuilt on each read.
        /// </summary>
        List<IPort> IPortMaster.PortList
        {
            get
            {
                List<IPort> list = new List<IPort>();
                foreach (ScsPanel panel in PanelList)
                {
                    if (panel.ShowPanelInConnectionSevice)
                        list.Add(panel as IPort);
                }
                return list;
            }
        }

        bool IPortMaster.IsDictate
        {
            get
            {
                return true;
            }
        }

        bool IPortMaster.IsPortExpandable
        {
            get
            {
                return false;
            }
        }
        #endregion

        #region IContextMenuItemsProvider Members

        /// <summary>
        /// Builds three fresh items on each call: properties, automatic distribution and shell
        /// schema creation.
        /// </summary>
        List<ContextMenuCommandItem> IContextMenuItemsProvider.GetMenuItems()
        {
            List<ContextMenuCommandItem> menuCollection = new List<ContextMenuCommandItem>();
            // Свойства
            ContextMenuCommandItem mnuPrp = new ContextMenuCommandItem("Свойства", OnShowPropertyPage);
            menuCollection.Add(mnuPrp);
            ContextMenuCommandItem mnuAutoDistrShell = new ContextMenuCommandItem("Автоматическое распределение...", OnAutoDistributeShell);
            menuCollection.Add(mnuAutoDistrShell);
            ContextMenuCommandItem mnuCreateShellSchema = new ContextMenuCommandItem("Создать схему шкафа", OnCreateShellSchema);
            menuCollection.Add(mnuCreateShellSchema);
            return menuCollection;
        }
       
        private void OnAutoDistributeShell(MenuItemClickEventArgs eventArgs)
        {
            // The object-changed notification fires even when no distribution hook is registered.
            if (AutoConnectShellDistr.Value != null)
                AutoConnectShellDistr.Value(this);
            OnObjectChanged();
        }

        private void OnShowPropertyPage(MenuItemClickEventArgs eventArgs)
        {
            // When the object lives on a paper space, that database is made current for the
            // property grid, and the finally block restores the database under the same condition,
            // so the two calls stay paired even if the grid throws.
            try
            {
                if (AcId.paperId > 0)
                    ToolwareModule.AcadServices.Database.setDataBase(AcId.paperId);
                CaeModule.PropGrid.ShowPropGridStructureObj(this);
            }
            finally
            {
                if (AcId.paperId > 0)
                    ToolwareModule.AcadServices.Database.remDataBase();
            }
        }

        /// <summary>
        /// Static schema generator; while it is null, the "create schema" command does nothing.
        /// </summary>
        public static IShellSchemaGenerator SchemaGenerator;
        private void OnCreateShellSchema(MenuItemClickEventArgs eventArgs)
        {
            if (SchemaGenerator != null)
            {
                // The model form is closed before generation starts.
                ScsWireCommonModule.EtModelService.CloseEtModelForm();
                SchemaGenerator.GenerateShellSchema(this);
            }
        }
        #endregion

        #region IRoomSlavePortsProvider members
        List<AcadObject> IRoomSlavePortsProvider.Ports
        {
            get
            {
                // Without a resolver, room slave ports are an empty list.
                if (ShellResolver != null)
                    return ShellResolver.RoomSlavePorts(this);
                List<AcadObject> ports = new List<AcadObject>();
                return ports;
            }
        }
        #endregion

        #region IParentReportObject
        public override List<IDbSpecificationObject> ChildReportObjects
        {
            get
            {
                // Panels are appended to the list returned by the base implementation, so report
                // consumers see the base children first and then each panel.
                List<IDbSpecificationObject> childs = base.ChildReportObjects;
                childs.AddRange(PanelList.ToArray());
                return childs;
            }
        }
        #endregion

        #region IObjectContextMnuCommandProvider
        public override Type PersonalUtilityType
        {
            get
            {
                return typeof(Utility.ScsShellUtilitySet);
            }
        }
        #endregion

        #region IContainerMenuItemProvider

        /// <summary>
        /// This is reached only through the container menu item, which is built only when
        /// GroupDefaultValueSetter is not null.
        /// </summary>
        private void AddConnectionGroup()
        {
            GroupDefaultValueSetter.AddConnectionGroup(this);
        }

        List<ContextMenuCommandItem> IContainerMenuItemsProvider.GetMenuItems()
        {
            List<ContextMenuCommandItem> menuCollection = new List<ContextMenuCommandItem>();
            // With no group creator registered, the container menu is empty, so the add-group item
            // is never offered.
            if (GroupDefaultValueSetter == null)
                return menuCollection;
            ContextMenuCommandItem mnuAddGroup = new ContextMenuCommandItem("Добавить группу подключений")
            {
                DisplayStyle = ItemDisplayStyle.ImageAndText,
                Image = Galmeria.CAE.Images.ConnectionGroup
            };
            mnuAddGroup.ClickDelegate = eventArgs => AddConnectionGroup();
            menuCollection.Add(mnuAddGroup);
            return menuCollection;
        }
        #endregion

        #region IObjectContextMnuCommandProvider
        public override void AppendMnuCommands(ContextMnuCommandType menuType)
        {
            base.AppendMnuCommands(menuType);
            // The shell schema commands are appended only for the COMMON menu type, after the base
            // commands.
            if (menuType == ContextMnuCommandType.COMMON)
            {
                ShellShemaMenuAppender.AppendMnuCommands();
            }
        }
        #endregion

        /// <summary>
        /// Static resolver shared by all shells; every member that uses it has a fallback for when
        /// it is null.
        /// </summary>
        public static IAppShellResolver ShellResolver = null;


        double IStretchObject.StretchSizeX
        {
            get
            {
                // Widths below 50 count as no stretch size: a DbWidth of 40 yields 0 and 600
                // yields 600. A missing Db also yields 0.
                if (Db == null || Db.DbWidth < 50)
                    return 0;
                return Db.DbWidth;
            }
        }

        double IStretchObject.StretchSizeY
        {
            get
            {
                // Depth follows the same rule as width, with values below 50 or a missing Db
                // giving 0.
                if (Db == null || Db.DbDepth < 50)
                    return 0;
                return Db.DbDepth;
            }
        }

        bool IStretchObject.IsNeedStretch
        {
            get
            {
                // Stretching applies only in the Client application type and only while the user
                // property IsStretchPrp is on.
                return CaeApplication.ApplicationType == Studio.ApplicationTypeEnum.Client && IsStretchPrp;
            }
        }

        #region PanelPropertyDefinition

        [Reflection.Property(Text = "Подстраивать размер", Category = "CAD свойства",
                            Application = new[] { Studio.ApplicationTypeEnum.Client })]
        [UgoProperty(DefValue = true)]
        [Reflection.PropertyOrder(101)]
        public bool IsStretchPrp
        {
            get
            {
                return _IsStretchPrp;
            }
            set
            {
                _IsStretchPrp = value;
            }
        }
        #endregion
        
        #region ICaeSubFiderObjects Members

        /// <summary>
        /// Gathers the fiders of each child that implements ICaeSubFiderObjects into a new list;
        /// the shell adds none of its own.
        /// </summary>
        List<CaeFider> ICaeSubFiderObjects.Fiders
        {
            get 
            {
                List<ICaeSubFiderObjects> childs = GetChildren<ICaeSubFiderObjects>(typeof(ICaeSubFiderObjects));
                List<CaeFider> fiders = new List<CaeFider>();
                foreach (ICaeSubFiderObjects ch in childs)
                    fiders.AddRange(ch.Fiders);
                return fiders;
            }
        }

        /// <summary>
        /// Gathers the fider objects of child sub-fider objects the same way as Fiders.
        /// </summary>
        List<IFiderObject> ICaeSubFiderObjects.FiderObjects
        {
            get 
            {
                List<ICaeSubFiderObjects> childs = GetChildren<ICaeSubFiderObjects>(typeof(ICaeSubFiderObjects));
                List<IFiderObject> fiderObjects = new List<IFiderObject>();
                foreach (ICaeSubFiderObjects ch in childs)
                    fiderObjects.AddRange(ch.FiderObjects);
                return fiderObjects;
            }
        }
        #endregion

        #region IFidersShell

        /// <summary>
        /// The shell reports itself as a main shell, not a sub-board, and its group renumbering
        /// does nothing.
        /// </summary>
        bool IFidersShell.IsMainShell
        {
            get { return true; }
        }

        bool IFidersShell.IsSubBoard
        {
            get { return false; }
        }

        void IFidersShell.RenumberGroups(string prefix)
        {
        }

        /// <summary>
        /// Children are selected by the ICaeSubFiderObjects type and returned as ports.
        /// </summary>
        List<IPort> IFidersShell.ShellFilling
        {
            get
            {
                return GetChildren<IPort>(typeof(ICaeSubFiderObjects));
            }
        }

        /// <summary>
        /// A new empty list is returned each time, so the shell has no input fiders.
        /// </summary>
        List<CaeFider> IFidersShell.InputFiders
        {
            get 
            {
                List<CaeFider> inputFiders = new List<CaeFider>();
                return inputFiders;
            }
        }

        /// <summary>
        /// All and outgoing fiders are the same child aggregate, since there are no input fiders.
        /// </summary>
        List<CaeFider> IFidersShell.AllFiders
        {
            get { return ((ICaeSubFiderObjects)this).Fiders; }
        }

        List<CaeFider> IFidersShell.OutFiders
        {
            get { return ((ICaeSubFiderObjects)this).Fiders; }
        }

        /// <summary>
        /// There is no upstream wire, so voltage drop and all upstream resistances and reactances
        /// are zero.
        /// </summary>
        double IFidersShell.GetUpWireDeltaU(CaeFider inFider)
        {
            return 0;
        }

        void IFidersShell.GetUpperSystemR(out double system_Rkz_up_Full, out double system_Rkz_up, out double system_Xkz_up, out double system_Rkz_up_0, out double system_Xkz_up_0)
        {
            system_Rkz_up_Full = 0;
            system_Rkz_up = 0;
            system_Xkz_up = 0;
            system_Rkz_up_0 = 0;
            system_Xkz_up_0 = 0;
        }

        #endregion

        public string MasterDeviceNumber
        {
            get { return Label; }
        }

        public bool IsMasterDevice
        {
            get { return true; }
        }

        /// <summary>
        /// The 2D symbol is shown when there is no Db or when width, height and depth are all zero;
        /// Get3DViews uses the same test, so exactly one of the 2D symbol or the box is produced.
        /// </summary>
        public override bool Show2DUgo
        {
            get
            {
                return Db == null || (Db.DbWidth == 0 && Db.DbHeight == 0 && Db.DbDepth == 0);
            }
        }

        public override List<IViewPart> Get3DViews()
        {

            List<IViewPart> lv = base.Get3DViews();

            if (Db == null || (Db.DbWidth == 0 && Db.DbHeight == 0 && Db.DbDepth == 0))
                return lv;



            // The box centre is raised by half the height, so the box spans from the insertion
            // plane upward; with a height of 2000 and an AcadUnitSize of 1, the centre is at z
            // 1000 and the box spans 0 to 2000. The int dimensions are cast to double so the
            // division by AcadUnitSize does not truncate.
            BoxViewPart box = new BoxViewPart(new Point3d(0, 0, ((double)Db.DbHeight) / AcadUnitSize / 2), ((double)Db.DbWidth) / AcadUnitSize, ((double)Db.DbDepth) / AcadUnitSize, ((double)Db.DbHeight) / ((double)AcadUnitSize), true, 0, 0, 0);

            lv.Add(box);

            return lv;
        }
        /// <summary>
        /// Explicit IBusDevice view of the untyped base Db, unlike the typed Db property above.
        /// </summary>
        Data.IDbObject IBusDevice.Db
        {
            get { return base.Db; }
        }
    }

    namespace DbObjects
    {
        #region DbProperty declaration

        [DataType(Name = "ScsShellUtility",
                            Text = "Аксессуары шкафов",
                            Category = "Устройства\\Монтажные шкафы и панели",
                            Application = new[] { Studio.ApplicationTypeEnum.Client })]
        public class DbScsShellUtility : DbAcadDbData
        {
            #region DbProperty definition
            #region EmptyObject Definition
            // The empty-object reference is static, so it is shared by all instances;
            // SetEmptyObject overwrites it and EmptyObjRef reads it.
            private static Data.IDbObject _dbEmptyRef;

            public override Type ObjectType()
            {
                return typeof(Utility.ScsShellUtility);
            }

            public override void SetEmptyObject(Data.IDbObject emptyObject)
            {
                _dbEmptyRef = emptyObject;
            }


            public static Data.IDbObject EmptyObjRef
            {
                get
                {
                    return _dbEmptyRef;
                }
            }
            #endregion

            [Reflection.PropertyOrder(202)]
            [Data.DataFieldPrimitive(Text = "Тип элемента", Category = "2. Технические данные", DefaultValue = ScsShellUtilityTypeEnum.SHELL_DOOR)]
            public ScsShellUtilityTypeEnum DbShellUtilityType
            {
                get
                {
                    return _dbShellUtilityType;
                }
                set
                {
                    // Changes go through SetCategoryChangedValue because Category below is built
                    // from this type.
                    SetCategoryChangedValue(ref _dbShellUtilityType, value);
                }
            }
            private ScsShellUtilityTypeEnum _dbShellUtilityType;

            // Integer mirror of DbShellUtilityType; the setter casts an int back to the enum
            // without checking its range.
            public int DbShellUtilityTypeDbEnum
            {
                get
                {
                    return (int)DbShellUtilityType;
                }
                set
                {
                    DbShellUtilityType = (ScsShellUtilityTypeEnum)value;
                }
            }

            // The dynamic filter ties this field's visibility to the DbShellUtilityType value.
            [Reflection.PropertyOrder(203)]
            [Reflection.DynamicPropertyFilter("DbShellUtilityType", "7")]
            [Data.DataFieldPrimitive(Text = "Тип элемента:", Category = "2. Технические данные")]
            public string DbOtherName
            {
                get
                {
                    return _dbOtherName;
                }
                set
                {
                    SetCategoryChangedValue(ref _dbOtherName, value);
                }
            }
            private string _dbOtherName = "";

            [Data.DataFieldPrimitive(Text = "Масса", Category = "2. Технические данные")]
            [Reflection.PropertyOrder(204)]
            public override string Mass
            {
                get
                {
                    return _mass;
                }
                // Unlike the other fields, Mass is assigned directly, without going through
                // SetCategoryChangedValue.
                set
                {
                    _mass = value;
                }
            }
            private string _mass = string.Empty;

            #endregion
            #region DbProperty implementation
            public override string Category
            {
                get
                {
                    // The category is the base category, a backslash and a subfolder chosen by the
                    // utility type. An enum value with no case leaves only the trailing backslash.
                    string catName = base.Category + @"\";
                    switch (DbShellUtilityType)
                    {
                        case ScsShellUtilityTypeEnum.SHELL_DOOR:
                            catName += "Двери шкафа";
                            break;
                        case ScsShellUtilityTypeEnum.PANEL:
                            catName += "Панели";
                            break;
                        case ScsShellUtilityTypeEnum.LOCK:
                            catName += "Замки для запирания дверей";
                            break;
                        case ScsShellUtilityTypeEnum.HEAD:
                            catName += "Крышки";
                            break;
                        case ScsShellUtilityTypeEnum.SHELF:
                            catName += "Полки";
                            break;
                        case ScsShellUtilityTypeEnum.FAN_BLOCK:
                            catName += "Блоки вентиляторов";
                            break;
                        case ScsShellUtilityTypeEnum.FOUNDATION:
                            catName += "Основания";
                            break;
                        case ScsShellUtilityTypeEnum.OTHER:
                            // For OTHER, the user-entered name is used when present; a null or
                            // empty name falls back to a fixed default subfolder.
                            if (string.IsNullOrEmpty(DbOtherName))
                                catName += "Пользов.тип";
                            else
                                catName += DbOtherName;
                            break;
                    }
                    return catName;
                }
            }
            #endregion
        }
        #endregion
    }
}

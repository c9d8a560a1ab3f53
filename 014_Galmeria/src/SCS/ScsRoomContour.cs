/*
 * Models a room outline on a drawing and carries the room's identifying data, area, and
 * environment, lighting, sound and fire settings. Attributes show these values in a property grid
 * and room reports, and DynamicPropertyFilter hides whole groups unless AppType or a flag such as
 * IsMixtureEnv has the listed value. The contour is the master of the objects held in the
 * inherited SlaveList: IArq.AddSlave admits only parentless IRoomSlave objects, and SortRoomSlaves
 * and GetSlaveIndex then order and number them. Lighting values live in a separate ScsLumRoomData
 * object that always points back to this contour. A nested menu provider copies a selected
 * prototype record into the room through SetFromRecord. The static light-calculation services must
 * be assigned before context menus are built, or their commands are not offered.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Text;
using System.Windows;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.CAE.Report.RoomExplication;
using Galmeria.Electrica;
using Galmeria.Platform;
using Galmeria.Reflection;
using Galmeria.Design;
using Galmeria.SCS.RoomServices;
using Galmeria.Studio;
using Galmeria.Studio.DocCore;
using Galmeria.Studio.Forms;
using Galmeria.Studio.Utils;
using Galmeria.Studio.WPF.PropertyGrid;
using System.Windows.Forms;
using Galmeria.Utils;
using Galmeria.Utils.NetLib;
using Point3d = Galmeria.Acad.Point3d;
using Galmeria.Controls.UI;
namespace Galmeria.SCS
{
    using IArq = Galmeria.CAE.IPort;
    using ArqSlave = Galmeria.CAE.IPortSlave;
    using Images = Galmeria.ObjectLib.WireCommon.Images;

	// ReSharper disable InconsistentNaming
    [NoteTable(Text = "Контур помещения")]
    [UgoType(UgoTypes.RoomCircle, Text = "Контур помещения", Version = version, IsVisibleInUgoEditor = false, IsShowInPropPage = true)]
    [PropertyGridMenuProvider(typeof(ScsRoomContourMenu))]
    public class ScsRoomContour : AcadContour, IArq, IPortArchitecture, IComparable<ScsRoomContour>, IObjectContextMnuCommandProvider, ILpmArea, 
        ILumRoomDataProvider, IRoomMgrContour,ICalcMethodImageProvider, INotifyPropertyChanged, I3DViewPartsObject{
        /// <summary>
        /// Passed to the UgoType attribute on the class as its Version.
        /// </summary>
        public const int version = 13;
        public ScsRoomContour()
        {
            // Sets the inherited _isMaster flag, so every new contour starts in the master role
            // that the slave-handling members below work from.
            _isMaster = true;
        }
        /// <summary>
        /// Static, so one pair of services is shared by every contour; when a service is null,
        /// AppendMnuCommands offers no menu item for it.
        /// </summary>
        public static ILightCalcService KiCalcLightService { get; set; }
        public static ILightCalcService PmCalcLightService { get; set; }

        public override void OnSave(IWsWoWrapper wo)
        {
            // The base save runs first, and the tooltip is then rebuilt from the current property
            // values and stored on the wrapper.
            base.OnSave(wo);
            wo.TooltipString = GetTooltipString();
        }
        protected override void SetDefaultObjectLayer()
        {
            // The object layer is looked up by the class name and the text layer by the class name
            // plus "_CTEXT"; each step is skipped when settings hold no such layer.
            AcadSystemLayer sysLayer = CaeModule.SettingsService.LayerSettings.GetLayer(typeof(ScsRoomContour).Name);
            if (sysLayer != null)
                ToolwareModule.LayerService.SetObjectLayer(this, sysLayer);

            AcadSystemLayer textSysLayer = CaeModule.SettingsService.LayerSettings.GetLayer(typeof(ScsRoomContour).Name + "_CTEXT");
            if (textSysLayer != null)
            {
                // The layer is created before its name is stored in TextLayerName, so the stored
                // name refers to a layer that exists.
                ToolwareModule.LayerService.CreateLayer(AcId.paperId, textSysLayer);
                TextLayerName = textSysLayer.LayerName;
            }
        }

        public override string GetTooltipString()
        {
            // Each application type adds its own lines: SCS adds the required count from
            // CalculateWpNumber, and Electrica adds height, environment and lighting lines.
            StringBuilder sb = new StringBuilder();
            sb.Append("Номер помещения: " + RoomName + "\n");
            sb.Append("Помещение: " + RoomDescription + "\n");
            sb.Append("Площадь: " + RoomArea + " м^2\n");
            if (CaeApplication.ApplicationType == ApplicationTypeEnum.SCS)
            {
                sb.Append("Требуемое кол-во РМ: " + CalculateWpNumber() + "\n");
            }
            if (CaeApplication.ApplicationType == ApplicationTypeEnum.Electrica)
            {
                sb.Append("Высота: " + RoomHeight + " м\n");
                sb.Append("Высота раб. поверх.: " + WorkSurfaceHeight + " м\n");
                sb.Append("Среда: " + EnumManager.GetStringValue(typeof(EnvSurroundingEnum), EnvSurrounding) + "\n");
                if (IsMixtureEnv)
                {
                    sb.Append("Кат. взрыв. зоны: " + EnumManager.GetStringValue(EnvExplCategory.GetType(), EnvExplCategory) + ", ");
                    sb.Append(EnvExplosionMixtureCategory + ", ");
                    sb.Append(EnvExplosionMixtureGroup + "\n");
                }
                else
                {
                    sb.Append("Кат. взрыв. зоны: " + EnumManager.GetStringValue(EnvExplCategory.GetType(), EnvExplCategory) + "\n");
                }
                sb.Append("Кат. пожар.: " + EnumManager.GetStringValue(EnvFireCategory.GetType(), EnvFireCategory) + "\n");
                double nomilumval;
                // Only LN, DIOD, LL and RLVD are handled here, and any other lighting type throws
                // ArgumentOutOfRangeException. EnvLum falls back to EnvLumLn instead, so the two
                // must be kept in step when a lighting type is added.
                switch (EnvLightingType)
                {
                    case EnvLightingTypeEnum.LN:
                    case EnvLightingTypeEnum.DIOD:
                        nomilumval = EnvLumLn;
                        break;
                    case EnvLightingTypeEnum.LL:
                    case EnvLightingTypeEnum.RLVD:
                        nomilumval = EnvLumLl;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
                sb.Append("Норм. освещ.: " + nomilumval + "\n");
                // The calculated value is appended only when it is above zero, so a room with
                // CalcLux of 0 gets no calculated line.
                if (LumRoomData.CalcLux > 0.0D)
                {
                    sb.Append("Расч. освещ.: " + LumRoomData.CalcLux);
                }
            }
            return sb.ToString();
        }

        // ReSharper disable InconsistentNaming

        [NoteField(Text = "Номер помещения на плане")]
        [RoomExplField(Text = "Номер помещения на плане")]
		[Property(Text = "Номер помещения на плане", Category = "1. Характеристики")]
		[PropertyOrder(100)]
		public string RoomName
		{ 
			// The name is stored in the inherited CircleText. The setter also copies it to
			// TitleName, which IPort.OutLabel returns.
			get { return CircleText; }
            set 
            { 
                CircleText = value;
                TitleName = value;
                InvokePropertyChanged(new PropertyChangedEventArgs("RoomName"));
                // ContourName is built from RoomName, so a bound view must be told that it changed
                // as well.
                InvokePropertyChanged(new PropertyChangedEventArgs("ContourName"));
                OnObjectChanged();
            }
		}

        /// <summary>
        /// The only key used by IComparable&lt;ScsRoomContour&gt;.CompareTo, so rooms sort by this
        /// number and not by the text of RoomName.
        /// </summary>
        [RoomExplField(Text = "Номер помещения в списке")]
        [UgoProperty]
        public double RoomIndexD { get; set; }
        
        
        [Property(Text = "Номер помещения в списке", Category = "1. Характеристики",
            Description = "Используется для сортировки помещений. Если есть две комнаты 121.а и 121.б, то им можно задать номер в списке 121.1 и 121.2 (не целые числа)")]
        [PropertyOrder(101)]
        public double RoomIndexDPrp
        {
            get { return RoomIndexD; }
            set
            {
                RoomIndexD = value;
                // A placeholder name ("000", "-", null or empty) is replaced by the index text.
                // For example, setting 121.1 on a room named "-" renames it to "121.1", or to
                // "121,1" under a culture that uses a comma as its decimal separator, since
                // double.ToString uses the current culture.
                if (RoomName == "000" || string.IsNullOrEmpty(RoomName) || RoomName == "-")
                    RoomName = value.ToString();
            }
        }

        private string _roomDescription = "";


        [Property(Text = "Наименование помещения", Category = "1. Характеристики")]
        [RoomExplField(Text = "Наименование помещения")]
        [PropertyOrder(102)]
        [UgoProperty]
        public string RoomDescription
        {
            get { return _roomDescription; }
            set
            {
                // Raises only ContourName, which embeds the description. No OnObjectChanged is
                // called here, unlike RoomName.
                _roomDescription = value;
                InvokePropertyChanged(new PropertyChangedEventArgs("ContourName"));
            }
        }
        [RoomExplField(Text = "Наименование помещения (default = Номер помещения)")]
        public string RoomDescriptionEx
        {
            get
            {            
                // When no description is set, the room number stands in for it, so reports always
                // get some text.
                if (string.IsNullOrEmpty(RoomDescription))
            {
                    return RoomName;
                }
                return RoomDescription;
            }
        }

        [NoteField(Text = "Площадь, м²")]
        [RoomExplField(Text = "Площадь")]
        [Property(Text = "Площадь, м²", Category = "1. Характеристики", ReadOnly = true)]
        [PropertyOrder(103)]
        public double RoomArea
        {
            get
            {
                // The scale is d = 1000 / AcadUnitSize, and the area is divided by d squared and
                // rounded to two decimals. With AcadUnitSize 1, a base Area of 12,500,000 gives
                // 12.5. With AcadUnitSize 10, d is 100 and a base Area of 125,000 also gives 12.5.
                // A zero or negative AcadUnitSize leaves d at 1000.
                var d = 1000.0;
                if (AcadUnitSize > 0.0)
                {
                    d /= AcadUnitSize;
                }
                return Math.Round((base.Area / (d * d)), 2);
            }
        }

        /// <summary>
        /// Starts at 1. Both the building and floor setters call OnObjectChanged so that dependants
        /// see the new value.
        /// </summary>
        private int _buildingIndex = 1;

        [NoteField(Text = "Номер здания")]
        [RoomExplField(Text = "Номер здания")]
        [Property(Text = "Номер здания", Category = "1. Характеристики", ReadOnly = true)]
        [PropertyOrder(104)]
        [UgoProperty]
        public int BuildingIndex
        {
            get { return _buildingIndex; }
            set
            {
                _buildingIndex = value;
                OnObjectChanged();
            }
        }

        int _roomFloor;
        [NoteField(Text = "Номер этажа")]
        [RoomExplField(Text = "Номер этажа")]
        [Property(Text = "Номер этажа:", Category = "1. Характеристики", ReadOnly = true)]
        [PropertyOrder(105)]
        [UgoProperty]
        public int RoomFloor
        {
            get { return _roomFloor; }
            set
            {
                _roomFloor = value;
                OnObjectChanged();
            }
        }

		// ReSharper restore InconsistentNaming

        private string _roomCategory = "";

        [PropertyOrder(106)]
        [UgoProperty]
        public string RoomCategory
        {
            get { return _roomCategory; }
            set { _roomCategory = value; }
        }

        private double _roomHeight = 3.0d;
        [RoomExplField(Text = "Высота помещения, м")]
        [PropertyOrder(107)]
        [UgoProperty]
        [Property(Text = "Высота помещения, м", Category = "1. Характеристики",
            Description = "Значение параметра \"Высота помещения, м\" должно быть больше нуля")]
        public double RoomHeight
        {
            // The setter ignores zero and negative values, so setting 0 or -2 keeps the previous
            // height (3.0 by default). The getter still returns the absolute value of whatever is
            // stored.
            get { return Math.Abs(_roomHeight); }
            set { if (value > 0) _roomHeight = value; }
        }

        private readonly ClearableEmpty<ScsLumRoomData> _lumRoomData = new ClearableEmpty<ScsLumRoomData>();
        [PropertyTabs(TabName = "Светотехнические свойства", Application = new[] { ApplicationTypeEnum.Electrica })]
        [RoomExplField(Text = "Данные расчета освещенности")]
        [UgoProperty]

        public ScsLumRoomData LumRoomData
        {
            get
            {
                // Each read re-points the lighting data's Contour to this room, including after
                // the setter has put in a different object. The prototype menu relies on this link
                // to find the contour from an ScsLumRoomData.
                _lumRoomData.Value.Contour = this;
                return _lumRoomData.Value;
            }
            set
            { _lumRoomData.Value = value; }
        }

        #region ColdTransConnect Port

        List<ArqSlave> IArq.Slaves
        {
            get
            {
                // Builds a new list on each read, with only the referenced objects that implement
                // the slave port interface; other entries in SlaveList are skipped.
                var slaves = new List<ArqSlave>();
                foreach (AcadObjectRef objectRef in SlaveList)
                {
                    var slave = objectRef.RefObject as ArqSlave;
                    if (slave != null)
                        slaves.Add(slave);
                }
                return slaves;
            }
        }

        public List<IAcadObject> RoomObjects
        {
            get
            {
                // Returns every non-null referenced object in SlaveList order. GetSlaveIndex
                // numbers slaves by this order.
                List<IAcadObject> retList = new List<IAcadObject>();
                foreach (AcadObjectRef objRef in SlaveList)
                {
                    IAcadObject obj = objRef.RefObject;
                    if (obj != null)
                    {
                        retList.Add(obj);
                    }
                }
                return retList;
            }
        }
        string IArq.GetPortName()
        {
            throw new Exception("The method or operation is not implemented.");

        }

        void IArq.AddSlave(List<AcadMasterSlaveObject> slaveList)
        {
            foreach (AcadMasterSlaveObject slave in slaveList)
            {
                // Objects that are not IRoomSlave, or that already have a ParentObject, are
                // silently ignored rather than attached a second time.
                if (slave is IRoomSlave && slave.ParentObject == null)
                {
                    AddSlave(slave);
                }
            }
        }

        void IArq.Remove(List<AcadMasterSlaveObject> objList)
        {
            // Removal has no type filter: each listed object is passed to RemoveSlave.
            foreach (AcadMasterSlaveObject obj in objList)
            {
                RemoveSlave(obj);
            }
        }

        ConnectHighlightInfo IArq.GetHighlightInfo()
        {
            // The contour itself is marked yellow and each slave reference green.
            var info = new ConnectHighlightInfo();
            info.YellowObjects.Add(AcId);
            foreach (AcadObjectRef _ref in SlaveList)
            {
                info.GreenObjects.Add(_ref.AcId);
            }
            return info;
        }

        #endregion

        #region Environment

        private EnvRoomCategoryEnum _envRoomCategory;
        [PropertyOrder(200)]
        [UgoProperty]
        [Property(Text = "Категория помещения по НПБ 105-03", Category = "2. Характеристики среды")]
        [RoomExplField(Text = "Категория помещения по НПБ 105-03")]
        [DynamicPropertyFilter("AppType", ApplicationTypeEnum.Electrica)]
        public EnvRoomCategoryEnum EnvRoomCategory
        {
            get { return _envRoomCategory; }
            set { _envRoomCategory = value; }
        }

        /// <summary>
        /// Defaults to not explosive. IsMixtureEnv derives from this value, and it controls both
        /// the visibility of the mixture category and group and the tooltip branch.
        /// </summary>
        private EnvExplCategoryEnum _envExplCategory = EnvExplCategoryEnum.Not_explosion;
        [PropertyOrder(201)]
        [UgoProperty]
        [Property(Text = "Категория взрывоопасной зоны по ПУЭ 7", Category = "2. Характеристики среды")]
        [RoomExplField(Text = "Категория взрывоопасной зоны по ПУЭ 7")]
        [DynamicPropertyFilter("AppType", ApplicationTypeEnum.Electrica)]
        public EnvExplCategoryEnum EnvExplCategory
        {
            get { return _envExplCategory; }
            set { _envExplCategory = value; }
        }

        private EnvFireCategoryEnum _envFireCategory = EnvFireCategoryEnum.Not_fire;
        [PropertyOrder(202)]
        [UgoProperty]
        [Property(Text = "Категория пожароопасной зоны по ПУЭ 7", Category = "2. Характеристики среды")]
        [RoomExplField(Text = "Категория пожароопасной зоны по ПУЭ 7")]
        [DynamicPropertyFilter("AppType", ApplicationTypeEnum.Electrica)]

        public EnvFireCategoryEnum EnvFireCategory
        {
            get { return _envFireCategory; }
            set { _envFireCategory = value; }
        }

        /// <summary>
        /// Взарывоопасная среда или нет
        /// </summary>
        [Property(Text = "IsMixtureEnv", Visible = false)]
        public bool IsMixtureEnv
        {
            // True for every explosion category except Not_explosion. Read-only and hidden, it
            // exists for the DynamicPropertyFilter checks that name it.
            get { return EnvExplCategory != EnvExplCategoryEnum.Not_explosion; }    
        }

        private EnvExplosionMixtureCategoryEnum _envExplosionMixtureCategory;
        [PropertyOrder(203)]
        [UgoProperty]
        [RoomExplField(Text ="Категория взрывоопасной смеси")]
        [Property(Text = "Категория взрывоопасной смеси", Category = "2. Характеристики среды")]
        [DynamicPropertyFilter("IsMixtureEnv", true)]
        [DynamicPropertyFilter("AppType", ApplicationTypeEnum.Electrica)]
        public EnvExplosionMixtureCategoryEnum EnvExplosionMixtureCategory
        {
            get { return _envExplosionMixtureCategory; }
            set { _envExplosionMixtureCategory = value; }
        }

        private EnvExplosionMixtureGroupEnum _envExplosionMixtureGroup;
        [PropertyOrder(204)]
        [UgoProperty]
        [Property(Text = "Группа взрывоопасной смеси", Category = "2. Характеристики среды")]
        [RoomExplField(Text ="Группа взрывоопасной смеси")]
        [DynamicPropertyFilter("IsMixtureEnv", true)]
        [DynamicPropertyFilter("AppType", ApplicationTypeEnum.Electrica)]
        public EnvExplosionMixtureGroupEnum EnvExplosionMixtureGroup
        {
            get { return _envExplosionMixtureGroup; }
            set { _envExplosionMixtureGroup = value; }
        }
        private EnvSurroundingEnum _envSurrounding;
        [RoomExplField(Text = "Среда")]
        [PropertyOrder(205)]
        [Property(Text = "Среда", Category = "2. Характеристики среды")]
        [DynamicPropertyFilter("AppType", ApplicationTypeEnum.Electrica)]
        [UgoProperty]
        public EnvSurroundingEnum EnvSurrounding
        {
            get { return _envSurrounding; }
            set { _envSurrounding = value; }
        }


        private double _envTemperature = 20;
        [RoomExplField(Text = "Температура, °С")]
        [DynamicPropertyFilter("AppType", ApplicationTypeEnum.Electrica)]
        [PropertyOrder(206)]
        [UgoProperty]
        [Property(Text = "Температура, °С", Category = "2. Характеристики среды")]
        public double EnvTemperature
        {
            get { return _envTemperature; }
            set { _envTemperature = value; }
        }
        #endregion


        #region Lights

        /// <summary>
        /// Default visual work category used until a prototype or the user sets another.
        /// </summary>
        private EnvLightLookCategoryEnum _envLightLookCategory = EnvLightLookCategoryEnum.Look_VIIId;

        [PropertyOrder(300)]
        [RoomExplField(Text = "Разряд зрительных работ")]
        [DynamicPropertyFilter("AppType", ApplicationTypeEnum.Electrica)]
        [UgoProperty]
        public EnvLightLookCategoryEnum EnvLightLookCategory
        {
            get { return _envLightLookCategory; }
            set { _envLightLookCategory = value; }
        }

        /// <summary>
        /// The normalised illuminance for LN defaults to 100. EnvLum and the tooltip pick between
        /// this value and EnvLumLl according to EnvLightingType.
        /// </summary>
        private double _envLumLn = 100;
        [UgoProperty]
        [PropertyOrder(301)]
        [TypeConverter(typeof(ValueListConverterNonExclusive<double>))]
        [DynamicPropertyFilter("AppType", ApplicationTypeEnum.Electrica)]
        [RoomExplField(Text = "Нормированная освещенность для ЛН, лк")]
        public double EnvLumLn
        {
            get { return _envLumLn; }
            set { _envLumLn = value; }
        }

        public List<double> EnvLumLnValues
        {
            // The LN, LL and SD value lists all parse the same EnvLumScale.LumScaleString and are
            // parsed anew on each read.
            get { return StringToDoubleParser.ConvertStringToDoubleList(EnvLumScale.LumScaleString); }
        }

     
        private double _envLumLl = 100;
        [UgoProperty]
        [RoomExplField(Text = "Нормированная освещенность для РЛ, лк")]
        [TypeConverter(typeof(ValueListConverterNonExclusive<double>))]
        [PropertyOrder(302)]
        [DynamicPropertyFilter("AppType", ApplicationTypeEnum.Electrica)]
        public double EnvLumLl
        {
            get { return _envLumLl; }
            set { _envLumLl = value; }
        }

        public List<double> EnvLumLlValues
        {
            get { return StringToDoubleParser.ConvertStringToDoubleList(EnvLumScale.LumScaleString); }
        }

        /// <summary>
        /// Stored and copied from prototypes, but neither EnvLum nor the tooltip ever selects this
        /// value.
        /// </summary>
        private double _envLumSd = 100;
        [TypeConverter(typeof(ValueListConverterNonExclusive<double>))]
        [UgoProperty]
        [RoomExplField(Text = "Нормированная освещенность для СД, лк")]
        [DynamicPropertyFilter("AppType", ApplicationTypeEnum.Electrica)]
        [PropertyOrder(302)]
        public double EnvLumSd
        {
            get { return _envLumSd; }
            set { _envLumSd = value; }
        }

        public List<double> EnvLumSdValues
        {
            get { return StringToDoubleParser.ConvertStringToDoubleList(EnvLumScale.LumScaleString); }
        }


        private EnvLightingTypeEnum _envLightingType;

        [RoomExplField(Text = "Рекомендуемый тип источника света")]
        [PropertyOrder(303)]
        [UgoProperty]
        [DynamicPropertyFilter("AppType", ApplicationTypeEnum.Electrica)]
        public EnvLightingTypeEnum EnvLightingType
        {
            get { return _envLightingType; }
            set { _envLightingType = value; }
        }

        [RoomExplField(Text = "Нормированная освещенность для рекомендуемого типа источника, лк")]
        public double EnvLum
        {
            get
            {
                // LN and DIOD map to EnvLumLn, and LL and RLVD map to EnvLumLl. Any other value
                // falls back to EnvLumLn instead of throwing as the tooltip does.
                switch (EnvLightingType)
                {
                    case EnvLightingTypeEnum.LN:
                        return EnvLumLn;
                    case EnvLightingTypeEnum.LL:
                        return EnvLumLl;
                    case EnvLightingTypeEnum.RLVD:
                        return EnvLumLl;
                    case EnvLightingTypeEnum.DIOD:
                        return EnvLumLn;
                    default:
                        return EnvLumLn;
                }
            }
        }

        [RoomExplField(Text = "Высота рабочей поверхности, м")]
        [DynamicPropertyFilter("AppType", ApplicationTypeEnum.Electrica)]
        [PropertyOrder(304)]
        public double WorkSurfaceHeight
        {
            // Kept in LumRoomData rather than in a field here, so the value is read and written
            // wherever that lighting data is used, and SetFromRecord writes through it.
            get { return LumRoomData.WorkSurfaceHeight; }
            set { LumRoomData.WorkSurfaceHeight = value; }
        }

        [PropertyOrder(305)]
        [RoomExplField(Text = "Рассчитанная освещенность, лк")]
        [DynamicPropertyFilter("AppType", ApplicationTypeEnum.Electrica)]
        public double CalcLux
        {
            // Also delegates to LumRoomData. The tooltip shows this value only when it is
            // positive.
            get { return LumRoomData.CalcLux; }
            set { LumRoomData.CalcLux = value; }
        }
        #endregion

        #region Sounds

        double _noiseLevel;
        [PropertyOrder(401)]
        [UgoProperty]
        [RoomExplField(Text = "Уровень звука постоянного шума, SPL(шум), дБ")]
        [Property(Text = "Уровень звука постоянного шума, дБ", Category = "3. Звуковые характеристики", Application = new[]{ApplicationTypeEnum.TransAM})]
        public double NoiseLevel
        {
            get { return _noiseLevel; }
            // Negative levels are ignored, so the noise level stays at or above its default of 0.
            set { if(value >= 0) _noiseLevel = value; }
        }

        [PropertyOrder(402)]
        [RoomExplField(Text = "Требуемый уровень звука оповещения, SPL(сумм), дБ")]
        [Property(Text = "Требуемый уровень звука оповещения, дБ", Category = "3. Звуковые характеристики", Application = new[] { ApplicationTypeEnum.TransAM })]
        public double SoundLevel
        {
            // Derived and read-only: the required level is the noise level plus 15. For example,
            // 60 gives 75.
            get { return _noiseLevel + 15; }
        }
        #endregion
        
        #region Fire

        


        bool _hasRaisedFloor;

        [Property(Text = "Наличие фальшпола", Category = "2.ОПС")]
        [DynamicPropertyFilter("AppType", ApplicationTypeEnum.OPS)]
		[PropertyOrder(401)]
        [UgoProperty]
        public bool HasRaisedFloor
        {
            // When false, DynamicPropertyFilter hides RaisedFloorHeight. HasRaisedCeil does the
            // same for RaisedCeilHeight.
            get { return _hasRaisedFloor; }
            set { _hasRaisedFloor = value; }
        }

        bool _hasRaisedCeil;

        [Property(Text = "Наличие фальшпотолка", Category = "2.ОПС")]
        [DynamicPropertyFilter("AppType", ApplicationTypeEnum.OPS)]
        [PropertyOrder(403)]
        [UgoProperty]
        public bool HasRaisedCeil
        {
            get { return _hasRaisedCeil; }
            set { _hasRaisedCeil = value; }
        }

        double _raisedFloorHeight;
        [UgoProperty]
        [DynamicPropertyFilter("HasRaisedFloor", true)]
        [Property(Text = "Высота фальшпола, м", Category = "2.ОПС")]
        [DynamicPropertyFilter("AppType", ApplicationTypeEnum.OPS)]
		[PropertyOrder(402)]
        public double RaisedFloorHeight
        {
            get { return _raisedFloorHeight; }
            set { _raisedFloorHeight = value; }
        }

        double _raisedCeilHeight;
		[PropertyOrder(404)]
        [UgoProperty]
        [Property(Text = "Высота фальшпотолка, м", Category = "2.ОПС")]
        [DynamicPropertyFilter("HasRaisedCeil", true)]
        [DynamicPropertyFilter("AppType", ApplicationTypeEnum.OPS)]
        public double RaisedCeilHeight
        {
            get { return _raisedCeilHeight; }
            set { _raisedCeilHeight = value; }
        }

        bool _hasFireNotification;
        [Property(Text = "Тип оповещения о пожаре", Category = "2.ОПС", Visible = false)]

        [UgoProperty]
        [DynamicPropertyFilter("AppType", ApplicationTypeEnum.OPS)]
        [PropertyOrder(405)]
        public bool HasFireNotification
        {
            // Gates the visibility of TypeOfFireNotification. Both properties are marked Visible =
            // false in their Property attributes.
            get { return _hasFireNotification; }
            set { _hasFireNotification = value; }
        }

		/// <summary>
		/// Defaults to N5, which applies until a value is set.
		/// </summary>
		ScsTypeOfFireNotification _typeOfFireNotification = ScsTypeOfFireNotification.N5;
        [UgoProperty]
        [DynamicPropertyFilter("AppType", ApplicationTypeEnum.OPS)]
		[DynamicPropertyFilter("HasFireNotification", true)]
        [PropertyOrder(406)]
        [Property(Text = "Тип оповещения о пожаре", Category = "2.ОПС", Visible = false)]
        public ScsTypeOfFireNotification TypeOfFireNotification
        {
            get { return _typeOfFireNotification; }
            set { _typeOfFireNotification = value; }
        }

        bool _hasFireFightingSystem;
        [UgoProperty]
        [PropertyOrder(407)]
        [Property(Text = "Наличие систем пожаротушения и дымоудаления", Category = "2.ОПС")]
        [DynamicPropertyFilter("AppType", ApplicationTypeEnum.OPS)]
        public bool HasFireFightingSystem
        {
            get { return _hasFireFightingSystem; }
            set { _hasFireFightingSystem = value; }
        }

		// ReSharper restore InconsistentNaming

        #endregion

        [Property(Text = "AppType", Visible = false)]
        public ApplicationTypeEnum AppType
        {
            // Reads the global application type on each access. The DynamicPropertyFilter
            // attributes refer to it by the string "AppType", so a rename must update those
            // strings.
            get { return CaeApplication.ApplicationType; }
        }

		int IComparable<ScsRoomContour>.CompareTo(ScsRoomContour other)
		{
			// Compares by RoomIndexD alone, so two rooms with the same index compare as equal.
			// other must not be null.
			return RoomIndexD.CompareTo(other.RoomIndexD);
		}

		public void SortRoomSlaves()
		{
			// Splits the slaves into two lists. Objects that are IRoomSlave and have a RoomIndex
			// above 0 go into sort; non-room objects and rooms with index 0 or below go into
			// unSort and keep their original relative order.
			var unSort = new List<AcadObjectRef>();
			var sort = new List<AcadObjectRef>();
			foreach (var cir in SlaveList)
			{
				var roomSlave = cir.RefObject as IRoomSlave;
				if (roomSlave == null)
				{
					unSort.Add(cir);
					continue;
				}

				if (roomSlave.RoomIndex <= 0)
				{
					unSort.Add(cir);
					continue;
				}

				sort.Add(cir);
			}
			// For example, from [A(3), B(0), C(1), D(not a room)], A and C are ordered by
			// ScsRoomSlaveSort, and B and D follow in that order.
			sort.Sort(new ScsRoomSlaveSort());

			// The list is cleared only after the loop has read it, and is then rebuilt with the
			// sorted slaves first.
			SlaveList.Clear();
			SlaveList.AddRange(sort);
			SlaveList.AddRange(unSort);
			// The new order is saved, and a structure change is signalled so that views showing
			// the slave list refresh.
			this.SaveMe();
			OnObjectStructChanged();
		}

		/// <summary>
		/// Attached to the class by the PropertyGridMenuProvider attribute. It adds its button only
		/// in Electrica and returns an empty list elsewhere.
		/// </summary>
		private class ScsRoomContourMenu : IPropertyGridMenuProvider
		{
			public List<PropertyGridButtonCommandItem> GetToolStripItems(List<object> objs)
			{
				if (CaeApplication.ApplicationType != ApplicationTypeEnum.Electrica) return new List<PropertyGridButtonCommandItem>();

				var retval = new List<PropertyGridButtonCommandItem>();

				var commandItem = new PropertyGridButtonCommandItem();
				commandItem.Image = Images.RoomMgr;
				commandItem.Text = "Установить прототип помещения";
				commandItem.ToolTip = "Установить прототип помещения";
				commandItem.Click += ReplaceBtnClick;
				retval.Add(commandItem);

				return retval;
			}

			private void ReplaceBtnClick(object sender, PropertyGridButtonEventArg propertyGridButtonEventArg)
			{
				ScsRoomContour computer;
				// The button can be pressed on the lighting tab, where the selected object is
				// ScsLumRoomData; its Contour link (kept by the LumRoomData getter) leads back to
				// the room. Only the first selected object is used.
				var lumRoomData = propertyGridButtonEventArg.Objects[0] as ScsLumRoomData;
				if (lumRoomData != null)
					computer = lumRoomData.Contour as ScsRoomContour;
				else
					computer = propertyGridButtonEventArg.Objects[0] as ScsRoomContour;
				if (computer == null) return;

				var record = ScsWireCommonModule.RoomPrototypeService.SelectPrototype();
				// A null record means nothing was selected, so the room is left unchanged.
				if (record == null) return;
				// The fields are copied first and then saved, so the stored object holds the
				// prototype values.
				computer.SetFromRecord(record);
				computer.SaveMe();
			}

		}

		private void SetFromRecord(ElRoomPrototypeRecord record)
		{
			// Copies only environment and lighting settings; name, index, building, floor, height
			// and geometry are left as they were. None of these setters raise PropertyChanged.
			EnvRoomCategory = record.EnvRoomCategory;
			EnvExplCategory = record.EnvExplCategory;
			EnvFireCategory = record.EnvFireCategory;
			EnvExplosionMixtureCategory = record.EnvExplosionMixtureCategory;
			EnvExplosionMixtureGroup = record.EnvExplosionMixtureGroup;
			EnvSurrounding = record.EnvSurrounding;
			EnvTemperature = record.EnvTemperature;
			EnvLightLookCategory = record.EnvLightLookCategory;
			EnvLumLn = record.EnvLumLn;
			EnvLumLl = record.EnvLumLl;
			EnvLumSd = record.EnvLumSd;
			EnvLightingType = record.EnvLightingType;
			WorkSurfaceHeight = record.WorkSurfaceHeight;

			// The record's ceiling, wall and floor reflection values map to RoCeiling, RoWalls and
			// RoSurface on the lighting data.
			LumRoomData.SafeCoefK = record.SafeCoefK;
			LumRoomData.RoCeiling = record.CeilReflection;
			LumRoomData.RoWalls = record.WallReflection;
			LumRoomData.RoSurface = record.FloorReflection;
		}

		public int GetSlaveIndex(Type slaveType, AcadObject slave)
		{
			// Counts from 1 over RoomObjects, but only objects whose exact runtime type equals
			// slaveType, so subclasses are skipped. With [X1:T, Y:U, X2:T] and slave X2, X1 raises
			// the count to 2, Y is skipped, and X2 returns 2. An object that is not found gives
			// -1.
			int retval = 1;
			foreach (var o in RoomObjects)
			{
				if (o.GetType() != slaveType) continue;
				if (o != slave)
					retval++;
				else
					return retval;
			}
			return -1;
		}

        /// <summary>
        /// Static, so one area-per-unit ratio is shared by every contour. It defaults to 1.0 m².
        /// </summary>
        private static double _squarePerWp = 1.0;// м²/РМ

        public static double SquarePerWp
        {
            get { return _squarePerWp; }
            set { _squarePerWp = value; }
        }

		public double CalculateWpNumber()
		{
		    // Rounds up, so any fraction needs a whole extra unit. An area of 12.5 with
		    // SquarePerWp 4.0 gives 3.125, which becomes 4. A SquarePerWp of 0 makes the double
		    // division return Infinity, or NaN for a zero area.
		    return Math.Ceiling(RoomArea/SquarePerWp);
		}

        string IPort.OutLabel
        {
            // Returns TitleName, which the RoomName setter keeps equal to the room name.
            get { return TitleName; }
        }

        void IObjectContextMnuCommandProvider.AppendMnuCommands(ContextMnuCommandType menuType)
        {
            var cmdSvc = ToolwareModule.AcadServices.Commands;
            // Items are added only for the COMMON menu. The note commands are Electrica-only,
            // while the room-splitting command also appears in TransAM.
            if (menuType == ContextMnuCommandType.COMMON)
            {
                switch (CaeApplication.ApplicationType)
                {
                    case ApplicationTypeEnum.Electrica:
                        cmdSvc.objCMenu_AddMenuItem("CW_NOTE", "Выноска", 40002);
                        cmdSvc.objCMenu_AddMenuItem("CW_SPEC_NOTE", "Спец. Выноска", 40003);
                        break;
                }

                switch (CaeApplication.ApplicationType)
                {
                    case ApplicationTypeEnum.Electrica:
                    case ApplicationTypeEnum.TransAM:
                        cmdSvc.objCMenu_AddMenuItem("CW_BREAK_ROOM", "Разбить помещение", 40017);
                        break;
                }
            }

            if (menuType == ContextMnuCommandType.COMMON)
            {
                // The light-calculation items need at least one static service and an open
                // project; otherwise the method ends here.
                if ((KiCalcLightService == null && PmCalcLightService == null) || CaeApplication.CurProject == null) return;
                if (KiCalcLightService != null)
                {
                    cmdSvc.objCMenu_AddMenuItem(KiCalcLightService.CommandName, "Расчет освещенности: Метод КИ", ToolwareModule.ObjContextMenuProvider.GetNewCmdIndex());
                    // The handler is registered only if none exists yet for that command name, so
                    // showing the menu again does not register a duplicate.
                    if (!ToolwareModule.MnuCommandHandler.isCommandHanlder(WiseObjectType.WO_UNKNOWN, KiCalcLightService.CommandName))
                    {
                        ToolwareModule.MnuCommandHandler.registerMnuCommand(new AcadMnuCommand(KiCalcLightService.CommandName, KiCalcLightService.CalcLight));
                    }
                }
                if (PmCalcLightService != null)
                {
                    cmdSvc.objCMenu_AddMenuItem(PmCalcLightService.CommandName, "Расчет освещенности: Точечный метод", ToolwareModule.ObjContextMenuProvider.GetNewCmdIndex());
                    if (!ToolwareModule.MnuCommandHandler.isCommandHanlder(WiseObjectType.WO_UNKNOWN, PmCalcLightService.CommandName))
                    {
                        ToolwareModule.MnuCommandHandler.registerMnuCommand(new AcadMnuCommand(PmCalcLightService.CommandName, PmCalcLightService.CalcLight));
                    }
                }

            }
        }

        double ILpmArea.LpmAreaHeight
        {
            // The area height is the room height, so it inherits RoomHeight's absolute-value,
            // positive-only behaviour.
            get { return RoomHeight; }
        }

        string ILpmArea.LpmAreaDescription
        {
            get { return string.Format("Помещение: {0}", RoomName); }
        }


        public string ContourName
        {
            // Joins number and description with a space, so an empty description leaves a trailing
            // space, for example "121 ".
            get { return string.Format("{0} {1}", RoomName, RoomDescription); }
        }
        public Enum ContourImage { get { return Images.RoomCircle; } }
        public override Enum Image { get { return Images.RoomCircle; } }

        /// <summary>
        /// Returns false, so this contour does not act as a container of area objects.
        /// </summary>
        public override bool IsAreaObjectContainer { get { return false; } }

        #region CalcMethodImage

        public Enum CalcMethodImage
        {
            get
            {
                // When both methods are complete, or when neither is, the combined image is
                // returned. In the second case CalcImageVisibility hides it in Electrica.
                if (LumRoomData.KiCalcComplete && LumRoomData.PmCalcComplete)
                    return Images.KiAndPm;
                if (LumRoomData.KiCalcComplete)
                    return Images.Ki;
                if (LumRoomData.PmCalcComplete)
                    return Images.Pm;
                return Images.KiAndPm;
            }
        }

        public Visibility CalcImageVisibility
        {
            get
            {
                // In Electrica the icon is Hidden until at least one calculation is complete,
                // which keeps its layout space. In other applications it is Collapsed and takes no
                // space.
                if (AppType == ApplicationTypeEnum.Electrica)
                {
                    if (LumRoomData.KiCalcComplete || LumRoomData.PmCalcComplete)
                        return Visibility.Visible;
                    return Visibility.Hidden;
                }
                return Visibility.Collapsed;
            }
        }
        #endregion

        #region PropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        public void InvokePropertyChanged(PropertyChangedEventArgs e)
        {
            // Copying the delegate to a local before the null check means an unsubscribe between
            // the check and the call cannot cause a call through null.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, e);
        }
        #endregion

        /// <summary>
        /// Returns false for the 2D symbol flag, so only the 3D parts from Get3DViews are used for
        /// display.
        /// </summary>
        public bool Show2DUgo { get { return false; } }

        public List<IViewPart> Get3DViews()
        {
            var outPutList = new List<IViewPart>();
            // With no outline points there is nothing to draw, and an empty list is returned.
            if (CurvePnts.Count == 0)
                return outPutList;

            Point3d firstOfCurrentLine = CurvePnts[0];
            foreach (var point3D in CurvePnts)
            {
                {
                    // Each outline point gets a vertical edge from z = 0 to the room top. The top
                    // is RoomHeight * 1000 / AcadUnitSize, so a 3 m room with AcadUnitSize 1
                    // reaches z = 3000.
                    var verticalLine = new LineViewPart(
                        new Point3d(point3D.X, point3D.Y, 0),
                        new Point3d(point3D.X, point3D.Y, RoomHeight*1000.0/AcadUnitSize));
                    outPutList.Add(verticalLine);
                }

                // On the first pass the previous point is the point itself, so no edge is drawn.
                // After that, bottom and top edges join each point to the one before it, in list
                // order only.
                if (firstOfCurrentLine != point3D)
                {
                    var down = new LineViewPart(
                            new Point3d(firstOfCurrentLine.X, firstOfCurrentLine.Y, 0),
                            new Point3d(point3D.X, point3D.Y, 0));
                    outPutList.Add(down);

                    var up = new LineViewPart(
                        new Point3d(firstOfCurrentLine.X, firstOfCurrentLine.Y, RoomHeight * 1000.0 / AcadUnitSize),
                            new Point3d(point3D.X,point3D.Y, RoomHeight * 1000.0 / AcadUnitSize));
                    outPutList.Add(up);
                }

                // Advances the previous point so the next pass draws from this one.
                firstOfCurrentLine = point3D;
            }
            return outPutList;
        }
    }
}

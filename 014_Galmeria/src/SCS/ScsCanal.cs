/*
 * Models a cable canal attached to a trace: the plain ScsCanal and its tray (ScsGutterCanal) and
 * duct (ScsCabelCanal) subclasses. The base class holds settings edited in the property grid and
 * saved with the object: canal count, cable restriction, height, mounting interval, capacity
 * results and specification flags. It answers geometry queries with -1, meaning unknown.
 * Subclasses bind to their own database mount-system type and derive shape and size from it. They
 * share GetRotationAxe<T> to orient the canal on a vertical trace. CabelNameEnding picks the
 * Russian plural form of the word for cable for a count.
 */
using System;
using System.Collections.Generic;
using Galmeria.CAE;
using Galmeria.Acad;
using Galmeria.Data;
using Galmeria.Reflection;
using Galmeria.Utils.NetLib;
using Galmeria.Studio;
using Galmeria.ObjectLib.WireCommon;

namespace Galmeria.SCS
{
    //Вид канала
    //Простой канал
    [Serializable]
    [UgoType(UgoTypes.SimpleCanal, Text = "Простой канал", Version = ScsCanal.version, IsDo = true)]
    public class ScsCanal : AcadData, IDbSpecificationObject, IDbIdProvider, ISpecEquipCountProvider, ICanalObject, ICanalGeomProvider, I3DLayerProvider
    {
        public const int version = 18;

        #region Private Fields

        /// <summary>
        /// Configuration name: shown read-only in the grid and used as the display text when the
        /// canal is a prototype.
        /// </summary>
        private string _cabelCanalName = "";

        private bool _isPrototype = false;

        /// <summary>
        /// Starts at -1, meaning not set; CanalCount reports 1 for any value of zero or below.
        /// </summary>
        private int _canalCount = -1;

        private bool _autoCanalCount = true;

        private int _restrictCablesCount = 1;
        
        private double _height = 0;

        //расчет емкости
        private double _cordS = 0;

        private int calcCordN = 0;

        private double _calcFilling = 0;

        private ClearableEmpty<AcadSystemLayer> _configLayer = new ClearableEmpty<AcadSystemLayer>();

        private double _mountFreq = 1.0;

        #endregion Private Fields

        #region Public Constructors
        //ScsCanal
        public ScsCanal()
        {
            _isMaster = false; 
            _isSlave = false;
            // DefaultGroomingMethod is virtual, so a subclass override is used here even during
            // base construction; ScsCabelCanal therefore starts with NOT_SET whatever the
            // application type.
            GroomingMethod = DefaultGroomingMethod;
        }

        #endregion Public Constructors

        #region Database Object

        [SpecField(Text = "Привязка к БД")]
        public DbCanalMountSystem Db { get { return DbRef as DbCanalMountSystem; } }

        protected override IDbObject EmptyDbRef()
        {
            return DbCanalMountSystem.EmptyObjRef;
        }

        #endregion Database Object

        #region Public Properties

        public virtual string DbCanalName { get { return "-"; } }


        [Property(Visible=false)]
        public bool IsSimpleCanal
        {
            get
            {
                // Exact type comparison: every subclass reports false. The capacity-calculation
                // properties below are shown only in that case, that is, only for subclasses.
                if (GetType() == typeof(ScsCanal))
                    return true;
                return false;
            }
        }

        protected override string ContentNameDefault
        {
            get { return "Канал"; }
        }

        //расчет конфигурации
        [Galmeria.Acad.UgoProperty]
        [Property(Text = "Имя конфигурации", ReadOnly= true,  Category = CommonCategories.Characteristic)]
        [PropertyOrder(100)]
        public string CabelCanalName
        {
            get
            {
                return _cabelCanalName;
            }
            set
            {
                _cabelCanalName = value;
            }
        }

        public bool IsPrototype
        {
            get { return _isPrototype; }
            set { _isPrototype = value; }
        }

        [Property(Visible = false)]
        public ScsCanalTypeEnum CanalTypePrp
        {
            get { return CanalType; }
        }
        public virtual ScsCanalTypeEnum CanalType
        {
            get { return ScsCanalTypeEnum.NONE; }
        }

        [Galmeria.Acad.UgoProperty]
        public int CanalCount
        {
            get
            {
                // Example: the initial -1 or an explicit 0 both read as 1 canal.
                return _canalCount <= 0 ? 1 : _canalCount;
            }
            set { _canalCount = value; }
        }


        [Property(Text = "Количество каналов", Category = CommonCategories.Characteristic)]
        [PropertyOrder(130)]
        public int CanalCountProp
        {
            get { return CanalCount; }
            set 
            {
                // Editing the count by hand switches automatic selection off before storing the
                // value, recording that the count is now manual.
                AutoCanalCount = false;
                CanalCount = value; 
            }
        }

        [Galmeria.Acad.UgoProperty(DefValue = true)]
        [PropertyOrder(131)]
        [Galmeria.Reflection.Property(Text = "Автоматический подбор числа каналов", Category = CommonCategories.Characteristic)]
        public bool AutoCanalCount
        {
            get
            {
                return _autoCanalCount;
            }
            set
            {
                _autoCanalCount = value;
            }
        }

        [Galmeria.Acad.UgoProperty(DefValue=ScsRestrictionCablesInCanalEnum.BY_VOLUME)]
        public ScsRestrictionCablesInCanalEnum RestrictCablesType { get; set; }

        [Galmeria.Acad.UgoProperty(DefValue = 1)]
        public int RestrictCablesCount
        {
            // Values below 1 read as 1, and the setter ignores them, so the limit is always at
            // least one cable.
            get 
            {
                if (_restrictCablesCount < 1)
                    return 1;
                return _restrictCablesCount; 
            }
            set
            {
                if (value < 1)
                    return;
                _restrictCablesCount = value;
            }
        }
        
        /// <summary>
        /// Shown only in SCS or OPS applications and only for canals whose CanalType is CABLE or
        /// TUBE; the count field below also needs RestrictCablesType to be BY_NUMBER.
        /// </summary>
        [DynamicPropertyFilter("AppType", new string[] {"SCS", "OPS" })]
        [PropertyOrder(131)]
        [DynamicPropertyFilter("CanalTypePrp", new string[] { "CABLE", "TUBE" })]
        [Property(Text = "Ограничение кабелей в канале", Category = CommonCategories.Characteristic)]
        public ScsRestrictionCablesInCanalEnum RestrictCablesTypePrp
        {
            get { return RestrictCablesType; }
            set { RestrictCablesType = value; }
        }

        [PropertyOrder(132)]
        [DynamicPropertyFilter("AppType", new string[] { "SCS", "OPS" })]
        [DynamicPropertyFilter("CanalTypePrp", new string[] { "CABLE", "TUBE" })]
        [DynamicPropertyFilter("RestrictCablesType", "BY_NUMBER")]
        [Property(Text = "Число кабелей не более", Category = CommonCategories.Characteristic)]
        public int RestrictCablesCountPrp
        {
            get { return RestrictCablesCount; }
            set { RestrictCablesCount = value; }
        }
        
        [Galmeria.Reflection.DynamicPropertyFilter("IsCanalHeight", "True")]
        [Galmeria.Acad.UgoProperty]
        [PropertyOrder(170)]
        [Galmeria.Reflection.Property(Text = "Высота канала, м", Category = "1. Характеристики")]
        public double HeightSerializer
        {
            get
            {
                return _height;
            }
            set
            {
                _height = value;
            }
        }

        [PropertyOrder(171)] 
            [Galmeria.Reflection.Property(Text = "Частота установки узлов крепления, м", Category = "1. Характеристики")]
            [DynamicPropertyFilter("AppType", "Electrica")]
            [UgoProperty(DefValue=1.0)]
        public double MountFreq
        {
            // Zero or negative intervals are read and stored as 1.0 m.
            get { return (_mountFreq > 0) ? _mountFreq : 1.0; }
            set { _mountFreq = (value <= 0) ? 1.0 : value; }
        }

        [Property(Text = "AppType", Visible = false)]
        public ApplicationTypeEnum AppType
        {
            // Read from the running application rather than stored per canal; the AppType property
            // filters compare against it.
            get { return CaeApplication.ApplicationType; }
        }

        [Property(Text = "Высота канала, м", Category = "1. Характеристики", ReadOnly = true, Visible=false)]
        public bool IsCanalHeight
        {
            get
            {
                // The height field is offered only when the canal belongs to an AcadTrace.
                if (ParentObject is AcadTrace)
                    return true;
                return false;
            }
        }
        
        public double Height
        {
            get 
            { 
                return HeightSerializer; 
            }
            set 
            { 
                HeightSerializer = value; 
            }
        }
        //Расчет емкости//
        [Galmeria.Acad.UgoProperty]
        [Property(Text = "Сечение кабелей (мм2)", Category = "2. Расчет емкости", ReadOnly = true)]
        [DynamicPropertyFilter("IsSimpleCanal", "False")]
        public double CordS
        {
            // The three capacity values (cable cross-section, cable count, filling percent) are
            // plain stored fields; nothing in this class computes them.
            get
            {
                return _cordS;
            }
            set
            {
                _cordS = value;
            }
        }

        [Property(Text = "Кол-во кабелей", Category = "2. Расчет емкости", ReadOnly = true)]
        [Galmeria.Acad.UgoProperty]
        [DynamicPropertyFilter("IsSimpleCanal", "False")]
        public int CordN
        {
            get 
            {
                return this.calcCordN;
            }
            set 
            {
                this.calcCordN = value;
            }
        }

        [Galmeria.Acad.UgoProperty]
        [Property(Text = "Заполнение (%)", Category = "2. Расчет емкости", ReadOnly = true)]
        [DynamicPropertyFilter("IsSimpleCanal", "False")]
        public double Filling
        {
            get
            {
                return this._calcFilling;
            }
            set
            {
                this._calcFilling = value;
            }
        }

        #endregion Public Properties

        [Acad.UgoProperty]
        public int DbId { get { return _DbId; } set { _DbId = value; } }
        protected override int GetDbId() { return DbId; }
        /// <summary>
        /// -1 marks a canal without a database id; GetRotationAxe&lt;T&gt; compares this id to find
        /// the matching trace.
        /// </summary>
        private int _DbId = -1;
                
        #region Public Methods

        //Вывод в спецификацию
        [PropertyOrder(190)] [Acad.UgoProperty] [Property(Text = "Выводить в спецификацию", Category = CommonCategories.Characteristic)]
        public bool IsSpec 
        { 
            get { return _IsSpec; }
            set { _IsSpec = value; }
        }
        private bool _IsSpec = true;

        public virtual List<IDbSpecificationObject> ChildReportObjects
        {
            get
            {
                // A new empty list on each call; the base canal has no child specification rows.
                return new List<IDbSpecificationObject>();
            }
        }

        public double SpecCount { get { return _specCount; } set { _specCount = value; } }
        double _specCount = 1d;
        /// <summary>
        /// Explicit interface member: the specification counts this object in metres, and SpecCount
        /// defaults to 1.
        /// </summary>
        string ISpecEquipCountProvider.CountType { get { return "м."; } }

        #endregion Public Methods

        [UgoProperty]
        public GroomingMethodEnum GroomingMethod
        {
            get { return _groomingMethod; }
            set { _groomingMethod = value; }
        }
        GroomingMethodEnum _groomingMethod;

        public virtual GroomingMethodEnum DefaultGroomingMethod
        {
            get
            {
                // Chosen from the application type when the canal is created: PUE under SCS,
                // NOT_SET otherwise.
                if (CaeApplication.ApplicationType == ApplicationTypeEnum.SCS)
                    return GroomingMethodEnum.PUE;
                else
                    return GroomingMethodEnum.NOT_SET;
            }
        }


        public override string ToString()
        {
            // Prototypes are listed by their configuration name instead of the inherited text.
            if (IsPrototype)
                return CabelCanalName;
            else
                return base.ToString();
        }

        public override Enum Image { get { return ObjectLib.WireCommon.Images.Canal; } }

        //
        // Реализация свойств ICanalGeomProvider
        //
        public virtual double CanalGeomD { get { return -1; } }

        /// <summary>
        /// In the geometry properties, -1 means the size is unknown; the tray and duct classes
        /// override them from their database records.
        /// </summary>
        public virtual double CanalGeomH { get { return -1; } }

        public virtual CanalShape CanalGeomShape { get { return CanalShape.CIRCLE; } }

        public virtual double CanalGeomW { get { return -1; } }

        public double RotationAxe { get { return GetRotationAxe(); } }

        /// <summary>
        /// Base canals have no rotation; the tray and duct subclasses call GetRotationAxe&lt;T&gt;
        /// with their own type.
        /// </summary>
        public virtual double GetRotationAxe() { return 0; }

        /// <summary>
        /// Gives the canal's rotation on a vertical trace. It finds the main object node of the
        /// parent node and takes the objects joined there. It picks the first ScsTrace whose canal
        /// is of type T and has the same DbId, falling back to the first object if none matches.
        /// The direction at that trace's connection point is measured against the Y axis around Z
        /// and returned negated. A missing node, object or index, or a zero direction, gives 0.
        /// </summary>
        protected double GetRotationAxe<T>() where T : ScsCanal
        {
            if (!(ParentObject is ITraceVertical))
                return 0;

            var node = ParentObject as AcadNode;
            var nid = Acad.ToolwareModule.AcadServices.GraphIterator.getMainObjectNode(node.AcId);
            if (nid.IsNull)
                return 0;

            // The second output array is not used here.
            GlobalId[] ids, dummy; Acad.ToolwareModule.AcadServices.GraphIterator.getNodeObjects(out ids, out dummy, nid);
            if (ids.Length == 0)
                return 0;

            // Used as the default when no trace matches by type and DbId.
            GlobalId id = ids[0];
            for (int i = 0; i < ids.Length; i++)
            {
                var trace = node.Net.OpenObject(ids[i]) as ScsTrace;
                if (trace == null)
                    continue;

                var canal = trace.Canal as T;
                if (canal == null || canal.DbId != DbId)
                    continue;

                id = ids[i]; break;
            }

            var fanTrace = node.Net.OpenObject(id) as ScsTrace;
            if (fanTrace == null)
                return 0;

            var index = Acad.ToolwareModule.AcadServices.GraphIterator.getCpIndexByNode(nid, id);
            if (index == -1)
                return 0;

            var norm = fanTrace.GetDirection(index);
            // A zero vector has no angle to measure.
            if (norm == Point3d.Zero)
                return 0;

            var a = Acad.ToolwareModule.AcadServices.MathService.angleToVector(new Point3d(0, 1, 0), norm, new Point3d(0, 0, 1));
            return -a;
        }

        public string LayerName
        {
            get
            {
                // Falls back to the layer configured for ScsTrace when there is no database record
                // or the record names no layer. Returns an empty string if the settings have no
                // such layer either.
                if (Db == null || string.IsNullOrEmpty(Db.LayerName))
                {
                    var layer = CaeModule.SettingsService.LayerSettings.GetLayer(typeof(ScsTrace).Name);
                    return layer != null ? layer.LayerName : string.Empty;
                }
                return Db.LayerName;
            }
        }

        public AcadSystemLayer ConfigLayer
        {
            get
            {
                return _configLayer.Value;
            }
            set
            {
                _configLayer.Value = value;
            }
        }
    }
    
    //Одноярусный лоток
    //Многоярусный лоток
    [Serializable]
    [Galmeria.Acad.UgoType(UgoTypes.Gutter, Text = "Лоток", Version = ScsGutterCanal.version, IsDo = true)]
    public class ScsGutterCanal : ScsCanal
    {
        public const int version = 19;

        [SpecField(Text = "Привязка к БД")]
        public DbGcMountSystem Db { get { return DbRef as DbGcMountSystem; } }

        protected override IDbObject EmptyDbRef()
        {
            return DbGcMountSystem.EmptyObjRef;
        }

        /// <summary>
        /// Static, so the coefficient is shared by all tray canals and kept apart from
        /// ScsCabelCanal's own copy. The setter stores any value, but the getter never returns less
        /// than 1.
        /// </summary>
        private static double _fillCoef = 100;
        public static double FillSaveCoef
        {
            get
            {
                if (_fillCoef < 1)
                    return 1.0;
                return _fillCoef;
            }
            set
            {
                _fillCoef = value;
            }
        }


        [Galmeria.Reflection.PropertyOrder(110)]
        [Galmeria.Reflection.Property(Text = "Привязка к БД", Category = CommonCategories.Characteristic, ReadOnly = true)]
        public override string DbCanalName
        {
            get
            {
                // Lists each gutter's database name on its own line, with "-" for a slot that has
                // no gutter. For two gutters where the second is unset, the text is the first
                // name, a newline and "-". No gutters gives an empty string.
                string text = string.Empty;
                foreach(DbGcSystemGutter gutter in Db.Gutters)
                {
                    string value = "-";
                    if (gutter.Gutter != null)
                        value = gutter.Gutter.DbName;
                    if (!string.IsNullOrEmpty(text))
                        text += "\n";
                    text += value;
                }
                return text;
            }
        }

        /// <summary>
        /// Возвращает тип привязки к элементу из БД
        /// </summary>
        public Type DbIdPrpType { get { return EmptyDbRef().GetType(); } }

        public override ScsCanalTypeEnum CanalType { get { return ScsCanalTypeEnum.GUTTER; } }

        //
        //Реализация свойств ICanalGeomProvider
        //

        public override CanalShape CanalGeomShape { get { return CanalShape.RECT; } }

        public override double CanalGeomW
        {
            get
            {
                // Width is the largest of each plain's selected width and every gutter's depth.
                // AutoSelect is called on each plain before its WidthSelection is read, so reading
                // this property can change the plains. If no value is positive, -1 signals
                // unknown.
                double result = 0;
                foreach (var gutter in this.Db.Plains)
                {
                    gutter.AutoSelect();
                    if (gutter.WidthSelection > result)
                        result = gutter.WidthSelection;
                    foreach (var g in gutter.Gutters)
                    {
                        if (g.Gutter != null)
                        {
                            if (result < g.Gutter.GutterDepth)
                                result = g.Gutter.GutterDepth;
                        }
                    }
                }
                if (result > 0)
                    return result;
                return -1;
            }
        }

        public override double CanalGeomH
        {
            get 
            {
                // A linked stand sets the height through its length; otherwise the tallest gutter
                // across all plains is used, or -1 if none is positive.
                if (this.Db.Stand != null)
                    return Db.Stand.Stand.Length;

                double result = 0;
                foreach (var gutter in this.Db.Plains)
                {
                    foreach (var g in gutter.Gutters)
                    {
                        if (g.Gutter != null)
                        {
                            if (result < g.Gutter.GutterHeight)
                                result = g.Gutter.GutterHeight;
                        }
                    }
                }
                if (result > 0)
                    return result;
                return -1;
            }
        }

        public ScsGutterCanal() { }
        /// <summary>
        /// Passes its own type so that only tray canals count as matches.
        /// </summary>
        public override double GetRotationAxe() { return base.GetRotationAxe<ScsGutterCanal>(); }
    }

    //Кабельный короб
    [Serializable]
    [Galmeria.Acad.UgoType(UgoTypes.Cabel, Text = "Короб", Version = ScsCabelCanal.version, IsDo = true)]
    public class ScsCabelCanal : ScsCanal
    {
        public const int version = 19;

        #region Database Object

        [SpecField(Text = "Привязка к БД")]
        public DbCcMountSystem Db { get { return DbRef as DbCcMountSystem; } }

        protected override IDbObject EmptyDbRef()
        {
            return DbCanalMountSystem.EmptyObjRef;
        }
        #endregion Database Object

        public override GroomingMethodEnum DefaultGroomingMethod
        {
            get
            {
                // Ducts get no default grooming method, whatever the application.
                return GroomingMethodEnum.NOT_SET;
            }
        }

        private static double _fillCoef = 100;
        public static double FillSaveCoef
        {
            get
            {
                if (_fillCoef < 1)
                    return 1.0;
                return _fillCoef;
            }
            set
            {
                _fillCoef = value;
            }
        }

        [PropertyOrder(110)]
        [Property(Text = "Привязка к БД", Category = CommonCategories.Characteristic, ReadOnly = true)]
        public override string DbCanalName
        {
            get
            {
                // Shows "-" when no duct record is linked.
                if(Db.CableCanal==null)
                    return "-";
                return Db.CableCanal.DbName;
            }

        }

        //
        //Реализация свойств ICanalGeomProvider
        //
        public override ScsCanalTypeEnum CanalType { get { return ScsCanalTypeEnum.CABLE; } }

        public override CanalShape CanalGeomShape { get { return CanalShape.RECT; } }

        /// <summary>
        /// Width is taken from the duct record's CabelDepth and height from its CabelWidth; both
        /// give -1 when no duct record is linked.
        /// </summary>
        public override double CanalGeomW
        {
            get 
            {
                if (this.Db.CableCanal != null)
                    return Db.CableCanal.CabelDepth;
                return -1;
            }
        }

        public override double CanalGeomH
        {
            get 
            {
                if (this.Db.CableCanal != null)
                    return Db.CableCanal.CabelWidth;
                return -1;
            }
        }

        public ScsCabelCanal() { }
        /// <summary>
        /// Passes its own type so that only duct canals count as matches.
        /// </summary>
        public override double GetRotationAxe() { return base.GetRotationAxe<ScsCabelCanal>(); }
    }

    public class CabelNameEnding
    {
        /// <summary>
        /// Returns the form of the Russian word for cable that agrees with a count. Numbers whose
        /// last two digits are 11–20 take the plural кабелей; otherwise the last digit decides: 1
        /// gives кабель, 2–4 give кабеля, 0 and 5–9 give кабелей. Examples: 21 gives кабель, 112
        /// gives кабелей, 23 gives кабеля. Negative numbers give negative remainders, match no
        /// branch and return an empty string.
        /// </summary>
        public static string CabelName(int number)
        {
            string result = "";
            int lastTwoDigits = number % 100;
            if (lastTwoDigits >= 11 && lastTwoDigits <= 20)
                return "кабелей";

            int lastDigit = number % 10;
            if (lastDigit == 1)
                result = "кабель";
            else if (lastDigit >= 2 && lastDigit <= 4)
                result = "кабеля";
            else if ((lastDigit >= 5 && lastDigit <= 9) || lastDigit == 0)
                result = "кабелей";
            return result;
        }
    }
}

/*
 * Describes one catalogue entry for a cable or wire product: naming and description fields,
 * technical data, per-metre calculation parameters, and adapters for specification, category,
 * cable and property-grid image consumers. The assigned mark (WireMark) supplies WireCategory, and
 * almost everything derived reads that category. It decides which grid properties
 * DynamicPropertyFilter shows, the captions from the *Text properties, the generated specification
 * text, the category path and EnvType. Calculation parameters start at -1, and each *_Safe getter
 * reads a negative value as 0. One static reference to an empty object is shared by every instance
 * once SetEmptyObject has stored it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Galmeria.Acad;
using Galmeria.Data;
using Galmeria.Data.UI;
using Galmeria.Kit;
using Galmeria.Reflection;
using Galmeria.Studio;
using Galmeria.Studio.Tree;
using Galmeria.CAE;
using Galmeria.Wpf.PropertyGrid.Editors;
using Galmeria.SCS;
using Galmeria.Studio.Forms;
using Galmeria.Platform;
using System.Windows.Media;

namespace Galmeria.Electrica
{
	/// <summary>
	/// The DataType attribute registers this type under its catalogue name and category, and
	/// attaches ElWireMenuProvider and ElWirePreFilter to it.
	/// </summary>
	[DataType(Text = "Кабели и провода", Name = "ElWire", Category = "Кабельно-проводниковая продукция", MenuProvider = typeof(ElWireMenuProvider), PreFilter = typeof(ElWirePreFilter))]
	public class ElWire : DbObject,
        ICategoryProvider,
        INotifyPropertyChanged,
        IDbSpecificationObject,
        IDbIdProvider,
        ISpecEquipCountProvider,
        IDbCable,
        IPropertyGridImageProvider
	{

	    #region  Ссылка на данные класса в БД

		/// <summary>
		/// Static, so there is one slot for the whole type: whichever instance calls SetEmptyObject
		/// last decides what EmptyObjRef returns, and EmptyObjRef stays null until the first call.
		/// </summary>
		private static IDbObject _dbEmptyRef;
        public override void SetEmptyObject (IDbObject emptyObject)
		{
			// сохранить ссылку на пустой объект
			ElWire._dbEmptyRef = emptyObject;
		}
        public static IDbObject EmptyObjRef
		{
            get { return ElWire._dbEmptyRef; }
		}

		#endregion

		#region Доступ к данным исполнения

		/// <summary>
		/// Default display name for a fresh record; ToString, the spec fallback chain and the
		/// non-power auto description all read DbName.
		/// </summary>
		private string _name = "Не задан";

		[PropertyOrder(100), Property(Text = "Наименование (Тип)", Category = "1. Общие параметры", ReadOnly = true)]
		[DataFieldPrimitive(Text = "Наименование (Тип)", Name = "wireName", Main = true, Category = "1. Общие параметры")]
		public override string DbName
		{
			get { return _name; }
			set { _name = value; }
		}

		#region Короткое имя

		private string _shortName = "";

		[DataFieldPrimitive(Text = "Короткое имя", Category = "1. Общие параметры", Application = new[] { ApplicationTypeEnum.WireSystems })]
		[PropertyOrder(101)]
		public string ShortName
		{
			get { return _shortName; }
			set { _shortName = value; }
		}

		#endregion

        private ElWireMark _wireMark;

		[DataFieldParent(Text = "Марка", Name = "wireMark", Category = "1. Общие параметры")]
		[PropertyOrder(101)]
		[Property(Text = "Марка", Category = "1. Общие параметры", ReadOnly = true)]
		public virtual ElWireMark WireMark
		{
            get
            {
                return _wireMark;
            }
            set
            {
                // The setters routed through SetCategoryChangedValue (mark, main conductor count,
                // pair count, thin conductor count) are the ones whose values flow into
                // ICategoryProvider.Category, directly or through ConductorsNumberL; a new input
                // to that path should go through the same call.
                SetCategoryChangedValue(ref _wireMark, value);
            }
		}

        /// <summary>
        /// Falls back to ElWireMark.EmptyWireMark when no mark is assigned, so WireCategory never
        /// dereferences a null WireMark.
        /// </summary>
        public ElWireMark WireMarkSafe
        {
            get
            {
                if (WireMark != null)
                {
                    return WireMark;
                }
                return ElWireMark.EmptyWireMark;
            }
        }

        /// <summary>
        /// Read-only and derived: the category cannot be set on the wire itself, only by changing
        /// WireMark, and with no mark it is whatever EmptyWireMark carries.
        /// </summary>
        [DataFieldPrimitive(Text = "WireCategory", Visible = false, ReadOnly=true)]
        public DbWireCategory WireCategory
        {
            get
            {
                return WireMarkSafe.WireCategory;
            }
        }

        /// <summary>
        /// Integer form of WireCategory. The DynamicPropertyFilter attributes below list both
        /// numbers and names, pairing "0" with POWER, "1" with CONTROL, "2" with PAIR and "3" with
        /// OPTIC.
        /// </summary>
        public int WireCategoryDbEnum
        {
            get { return (int)WireCategory; }
        }

        /// <summary>
        /// Only OPTIC maps to CordTypeEnum.OPTIC. POWER, CONTROL, PAIR and any other category all
        /// report CUPRUM.
        /// </summary>
        public CordTypeEnum EnvType
        {
            get
            {
                if (WireCategory == DbWireCategory.OPTIC)
                {
                    return CordTypeEnum.OPTIC;
                }
                else
                {
                    return CordTypeEnum.CUPRUM;
                }
               
            }
        }

        #region Описание

		private string _dbDescription = "";

		[DataFieldPrimitive(
			Text = "Описание",
			Name = "Description",
			Category = "1. Общие параметры",
			EditorType = typeof(MultilineEditor),
			MaxLength = 4096
		)]
		[PropertyOrder(102)]
		[Editor(typeof (MultilineEditor), typeof (System.Windows.FrameworkElement))]
		public string DbDescription
		{
			get { return _dbDescription; }
			set { _dbDescription = value; }
		}

		#endregion

		private bool _isAutoSpecDescription = true;

		[PropertyOrder(103)]
		[DataFieldPrimitive(Text = "Автоматическое описание в спецификации", Category = "1. Общие параметры", DefaultValue = true)]
		public bool IsAutoSpecDescription
		{
			get { return _isAutoSpecDescription; }
			set { _isAutoSpecDescription = value; }
		}

		private string _dbSpecDescription = "";

		[PropertyOrder(104)]
		[DynamicPropertyFilter("IsAutoSpecDescription", "False", "Нет")]
		[DataFieldPrimitive(Text = "Описание в спецификации", Category = "1. Общие параметры", MaxLength = 4096)]
		public string DbSpecDescription
		{
			get { return _dbSpecDescription; }
			set { _dbSpecDescription = value; }
		}

        /// <summary>
        /// When IsAutoSpecDescription is true, AutoDbSpecDescription always ends with appended text
        /// and is never empty, so DbDescription and DbName are reached only when the flag is false
        /// and DbSpecDescription is null or empty.
        /// </summary>
        [SpecField(Text = "Description Or DbDescription Or DbName [Empty]", Category = "1. Общие параметры")]
        public string DbSpecDescriptionOrDbDescriptionOrDbName
        {
            get 
            {
                if (!String.IsNullOrEmpty(AutoDbSpecDescription))
                {
                    return AutoDbSpecDescription;
                }

                if (!String.IsNullOrEmpty(DbDescription))
                {
                    return DbDescription;
                }

                return DbName; 
            }
        }


		[DataFieldPrimitive(Text = "Описание в спецификации", Name = "AutoDbSpecDescription", Category = "1. Общие параметры",
						   ReadOnly = true, MaxLength = 4096)]
		[PropertyOrder(105)]
		[DynamicPropertyFilter("IsAutoSpecDescription", "True", "Да")]
		public string AutoDbSpecDescription
		{
			// Builds specification text from the mark comment and technical fields, recomputed on
			// every read. The grid shows this property or DbSpecDescription according to the
			// IsAutoSpecDescription filter.
			get
			{
				// With automatic text switched off, the user-entered DbSpecDescription is returned
				// unchanged, even if it is empty.
				if (!IsAutoSpecDescription)
				{
					return DbSpecDescription;
				}

				var autoSpecDescription = string.Empty;

                switch (WireCategory)
                {
                    case DbWireCategory.POWER:
                        {
                            autoSpecDescription = "";


                            if (WireMark != null)
                            {
                                autoSpecDescription = WireMark.SpecСomment;
                            }

                            // A mark with an empty or null SpecСomment falls back to the generic
                            // power-cable wording, so the sentence always has a head.
                            if (String.IsNullOrEmpty(autoSpecDescription))
                            {
                                autoSpecDescription = "Кабель силовой";
                            }

                            // Example: no mark comment, ROUND shape, MULTY_THREAD, designation
                            // "4x2.5" gives the power-cable head, then ", c ", the round-shape
                            // word, the stranded-core phrase and finally "4x2.5".
                            autoSpecDescription = autoSpecDescription + ", c ";

                            // A shape value other than ROUND or SECTOR adds nothing, and the text
                            // continues straight to the core-structure words.
                            switch (ThreadCondShape)
                            {
                                case ElWireShapeEnum.ROUND:
                                    autoSpecDescription = autoSpecDescription + "круглыми ";
                                    break;
                                case ElWireShapeEnum.SECTOR:
                                    autoSpecDescription = autoSpecDescription + "секторными ";
                                    break;
                            }

                            // Likewise a thread type other than the two listed adds no words,
                            // leaving "c " followed directly by the designation.
                            switch (ThreadType)
                            {
                                case ElWireThreadType.SINGLE_THREAD:
                                    autoSpecDescription = autoSpecDescription + "однопроволочными жилами сечением ";
                                    break;
                                case ElWireThreadType.MULTY_THREAD:
                                    autoSpecDescription = autoSpecDescription + "многопроволочными жилами сечением ";
                                    break;
                            }

                            // A null ConductsDesignation concatenates as an empty string in C#, so
                            // the power text can end right after "сечением ".
                            autoSpecDescription = autoSpecDescription + ConductsDesignation;

                            return autoSpecDescription;
                        }
                    default:
                        {

                            autoSpecDescription = "";

                            if (WireMark != null)
                            {
                                autoSpecDescription = WireMark.SpecСomment;
                            }

                            if (String.IsNullOrEmpty(autoSpecDescription))
                            {
                                autoSpecDescription = "Кабель";
                            }

                            // Non-optic categories (CONTROL, PAIR and others) describe the
                            // conductor cross-section. When ConductsDesignation is null or empty
                            // they use DbName instead, which for a new record is the default name.
                            if (WireCategory != DbWireCategory.OPTIC)
                            {
                                autoSpecDescription = autoSpecDescription + ", c жилами сечением ";
                                
                                if (String.IsNullOrEmpty(ConductsDesignation))
                                {
                                    autoSpecDescription = autoSpecDescription + DbName;
                                }
                                else
                                {
                                    autoSpecDescription = autoSpecDescription + ConductsDesignation;
                                }

                            }
                            else
                            {
                                // Optic cables report the fiber count from ConductorsNumberL, e.g.
                                // 8 gives ", количество волокон 8"; the format uses the current
                                // culture, although an int has no separators here.
                                autoSpecDescription = autoSpecDescription + String.Format(", количество волокон {0}", ConductorsNumberL);
                            }

                            return autoSpecDescription;
                        }
                }
			}
			set
			{
			}
		}

		private string _dbCode = "";

		[DataFieldPrimitive(Text = "Код оборудования, изделия, материала", Category = "1. Общие параметры")]
		[PropertyOrder(106)]
		public string DbCode
		{
			get { return _dbCode; }
			set { _dbCode = value; }
		}


        [DataFieldParent(Text = "Изображение", Category = "1. Общие параметры", MainImage = true)]
        [PropertyOrder(107)]
        [DataOldImageFieldName("DbImage")]
        public virtual DbImages DbImageRef { get; set; }

		private string _manufacturer;

		[DataFieldPrimitive(Text = "Производитель", Name = "mfrId", Category = "1. Общие параметры")]
		[PropertyOrder(108)]
		public string Manufacturer
		{
			get { return _manufacturer; }
			set { _manufacturer = value; }
		}
        
		#endregion

		#region 2. Технические данные

        private ScsCableSystemType _cableSystemType;

        /// <summary>
        /// Shown in the grid only for the PAIR category ("2").
        /// </summary>
        [DataFieldParent(Text = "Кабельная система", Category = "2. Технические данные")]
		[PropertyOrder(199)]
		[DynamicPropertyFilter("WireCategory", "2", "PAIR")]
		public virtual ScsCableSystemType CableSystemType
		{
			get { return _cableSystemType; }
			set { _cableSystemType = value; }
		}

		#region Длительно-допустимый ток

		private int _longLoadCurrent;

		/// <summary>
		/// Power-only field: the filter lists "0" and POWER, so the grid hides it for every other
		/// category.
		/// </summary>
		[PropertyOrder(200)]
		[DynamicPropertyFilter("WireCategory", "0", "POWER")]
		[DataFieldPrimitive(Text = "Длительно-допустимый ток, А", Name = "longLoadCurrent", Category = "2. Технические данные")]
		[Property(Text = "Длительно-допустимый ток, А", Category = "2. Технические данные", ReadOnly = true)]
		public int LongLoadCurrent
		{
			get { return _longLoadCurrent; }
			set { _longLoadCurrent = value; }
		}

		#endregion

		#region Количество жил

		private int _conductorsNumberL;

		[DataFieldPrimitive(
            Text = "Количество основных жил",
            Name = "conductorsNumberL",
            Category = "2. Технические данные",
            DynamicPropertyText = true)]
		[PropertyOrder(201)]
		[Property(
            Text = "Количество основных жил",
            Category = "2. Технические данные",
            ReadOnly = true,
            DynamicPropertyText = true)]
		[DynamicPropertyFilter("WireCategory", "0", "1", "3", "POWER", "CONTROL", "OPTIC")]
		public int ConductorsNumberL
		{
            // For PAIR the stored value is ignored and the count is derived: 4 pairs read as 8
            // conductors. The setter still writes _conductorsNumberL, which stays hidden until the
            // category changes away from PAIR.
            get
            {
                if (WireCategory == DbWireCategory.PAIR)
                {
                    return ConductorsPairNumber*2;
                }

                return _conductorsNumberL;
            }
			set { SetCategoryChangedValue(ref _conductorsNumberL, value); }
		}
    
        /// <summary>
        /// Caption for ConductorsNumberL, which is marked DynamicPropertyText. POWER and OPTIC get
        /// their own wording, and every other category gets the generic conductor-count wording.
        /// </summary>
        public string ConductorsNumberLText
        {
            get
            {
                switch (WireCategory)
                {
                    case DbWireCategory.POWER:
                        {
                            return "Количество основных жил";
                        }

                    case DbWireCategory.OPTIC:
                        {
                            return "Количество оптических волокон";
                        }
                }
                return "Количество жил";
            }
        }


		#endregion

		#region Количество пар
		
		private int _conductorsPairNumber;

		[PropertyOrder(201)]
		[Property(
            Text = "Количество пар",
            Category = "2. Технические данные",
            ReadOnly = true,
            DynamicPropertyText = true)]
		[DynamicPropertyFilter("WireCategory", "2", "PAIR")]
		[DataFieldPrimitive(
            Text = "Количество пар",
            Name = "сonductorsPairNumber",
            Category = "2. Технические данные",
            DynamicPropertyText = true)]
		public int ConductorsPairNumber
		{
			get { return _conductorsPairNumber; }
			set { SetCategoryChangedValue(ref _conductorsPairNumber, value); }
		}
		#endregion

		#region Сечение основной жилы

		private double _sectionalAreaL;
		
		[PropertyOrder(202)]
		[Property(Text = "Сечение основных жил", Category = "2. Технические данные", ReadOnly = true, DynamicPropertyText = true)]
		[DataFieldPrimitive(Text = "Сечение основных жил", Name = "SectionalAreaL", Category = "2. Технические данные", DynamicPropertyText = true)]
		[DynamicPropertyFilter("WireCategory", "0", "1", "2", "POWER", "CONTROL", "PAIR")]
		public double SectionalAreaL
		{
			get { return _sectionalAreaL; }
			set { _sectionalAreaL = value; }
		}

        /// <summary>
        /// Caption for SectionalAreaL: only POWER names it the main conductor, and all others use
        /// the plain conductor wording.
        /// </summary>
        public string SectionalAreaLText
        {
            get
            {
                switch (WireCategory)
                {
                    case DbWireCategory.POWER:
                        {
                            return "Сечение основной жилы, мм";
                        }
                }
                return "Сечение жилы, мм";
            }
        }


		#endregion

		#region Количество тонких жил

		private int _conductorsNumberPEN;
		
        [DataFieldPrimitive(
			Text = "Количество тонких жил",
			Name = "conductorsNumberPEN",
			Category = "2. Технические данные"
		)]
		[PropertyOrder(203)]
		[Property(
            Text = "Количество тонких жил",
            Category = "2. Технические данные",
            ReadOnly = true
		)]
		[DynamicPropertyFilter("WireCategory", "0", "POWER")]
		public int ConductorsNumberPEN
		{
			get { return _conductorsNumberPEN; }
            set { SetCategoryChangedValue(ref _conductorsNumberPEN, value); }
		}

		#endregion

		#region Сечение тонкой жилы

		private double _sectionalAreaPEN;

        [DataFieldPrimitive(
            Text = "Сечение тонкой жилы",
            Name = "SectionalAreaPEN",
            Category = "2. Технические данные"
        )]
		[PropertyOrder(204)]
		[Property(
            Text = "Сечение тонкой жилы",
            Category = "2. Технические данные",
            ReadOnly = true
        )]
		[DynamicPropertyFilter("WireCategory", "0", "POWER")]
		public double SectionalAreaPEN
		{
			get { return _sectionalAreaPEN; }
			set { _sectionalAreaPEN = value; }
		}

		#endregion

		#region Обозначения проводников
		
        private string _conductsDesignation;

		[Property(Text = "Обозначениe проводников", Category = "2. Технические данные", ReadOnly = true)]
		[DataFieldPrimitive(Text = "Обозначениe проводников", Name = "conductsDesignation", Category = "2. Технические данные")]
		[PropertyOrder(205)]
		public string ConductsDesignation
		{
			get { return _conductsDesignation; }
			set { _conductsDesignation = value; }
		}


		#endregion

		#region Диаметр

		private double _diameter;

		[Property(Text = "Диаметр кабеля, мм", Category = "2. Технические данные", ReadOnly = true)]
		[PropertyOrder(206)]
		[DataFieldPrimitive(Text = "Диаметр кабеля, мм", Name = "diameter", Category = "2. Технические данные")]
		public double Diameter
		{
			get { return _diameter; }
			set { _diameter = value; }
		}

		#endregion

		#region Толщина изоляции
		
        private double _isolationThickness;

		[DataFieldPrimitive(Text = "Толщина изоляции, мм", Name = "isolationThickness", Category = "2. Технические данные")]
		[PropertyOrder(207)]
		[DynamicPropertyFilter("WireCategory", "0", "POWER")]
		public double IsolationThickness
		{
			get { return _isolationThickness; }
			set { _isolationThickness = value; }
		}


		#endregion


		#region Вес кабеля

		/// <summary>
		/// Mass is kept as free text rather than a number, so it is stored and shown exactly as
		/// entered, units included.
		/// </summary>
		private string _mass;
		
        [DataFieldPrimitive(Text = "Погонная масса, кг/км", Name = "mass", Category = "2. Технические данные")]
		[Property(Text = "Погонная масса, кг/км", Category = "2. Технические данные", ReadOnly = true)]
		[PropertyOrder(208)]
		public string Mass
		{
			get { return _mass; }
			set { _mass = value; }
		}


		#endregion


		private ElWireThreadType _threadType;

		[PropertyOrder(209)]
		[DynamicPropertyFilter("WireCategory", "0", "POWER")]
		[DataFieldPrimitive(Text = "Структура жилы", Category = "2. Технические данные")]
		public ElWireThreadType ThreadType
		{
			get { return _threadType; }
			set { _threadType = value; }
		}

		/// <summary>
		/// Integer bridge for ThreadType. The cast in the setter accepts any int, including values
		/// with no named ElWireThreadType member, and such a value then adds no words to the auto
		/// description.
		/// </summary>
		public int ThreadTypeDbEnum
		{
			get { return (int) ThreadType; }
			set { ThreadType = (ElWireThreadType) value; }
		}
		
		private ElWireShapeEnum _threadCondShape;
		
		[DynamicPropertyFilter("WireCategory", "0", "POWER")]
        [PropertyOrder(210)]
        [DataFieldPrimitive(Text = "Форма жилы", Category = "2. Технические данные", DefaultValue = ElWireShapeEnum.ROUND)]
		public ElWireShapeEnum ThreadCondShape
		{
			get { return _threadCondShape; }
			set { _threadCondShape = value; }
		}

		/// <summary>
		/// Same integer bridge for ThreadCondShape; an undefined number survives the cast and
		/// produces no shape word in AutoDbSpecDescription.
		/// </summary>
		public int ThreadCondShapeDbEnum
		{
			get { return (int) ThreadCondShape; }
			set { ThreadCondShape = (ElWireShapeEnum) value; }
		}

		/// <summary>
		/// Starts at 1, matching the DataFieldPrimitive DefaultValue, so a record that never sets
		/// it has a non-zero per-box quantity.
		/// </summary>
		private double _countPerBox = 1;

		[DataFieldPrimitive(Text = "Количество в бухте, м", Category = "2. Технические данные", DefaultValue = 1d)]
		[PropertyOrder(211)]
		public double CountPerBox
		{
			get { return _countPerBox; }
			set { _countPerBox = value; }
		}

		#endregion

		#region 3. Расчетные параметры

		#region Удельное активное сопротивление прямой последовательности (мОм/м)

		/// <summary>
		/// -1 is both the field start value and the declared DefaultValue, so an untouched record
		/// reads negative here; consumers that need a usable number read R1_Safe.
		/// </summary>
		private double _r1 = -1;

		[PropertyOrder(300)]
		[Property(Text = "R1, мОм/м", Description="Удельное активное сопротивление прямой последовательности, (мОм/м)", Category = "3. Расчетные параметры", ReadOnly = true)]
		[DataFieldPrimitive(Text = "R1, мОм/м", Name="SpecificActiveResistanceDirectSeq", Description = "Удельное активное сопротивление прямой последовательности, (мОм/м)", Category = "3. Расчетные параметры", DefaultValue = -1)]
		[DynamicPropertyFilter("WireCategory", "0", "POWER")]
		public double R1
		{
			get { return _r1; }
			set { _r1 = value; }
		}

		public double R1_Safe
		{
			get
			{
                // Any negative value, the -1 default included, is reported as 0; zero and positive
                // values pass through unchanged.
                if (R1 < 0)
				{
					return 0;
				}
				return R1;
			}
		}

		#endregion

		#region Удельное реактивное сопротивление прямой последовательности (мОм/м)
		
		private double _x1 = -1;

		[PropertyOrder(301)]
		[Property(Text = "X1, мОм/м", Description = "Удельное реактивное сопротивление прямой последовательности, (мОм/м)", Category = "3. Расчетные параметры", ReadOnly = true)]
		[DataFieldPrimitive(Text = "X1, мОм/м", Name="SpecificReactanceDirectSeq", Description = "Удельное реактивное сопротивление прямой последовательности, (мОм/м)", Category = "3. Расчетные параметры", DefaultValue = -1)]
		[DynamicPropertyFilter("WireCategory", "0", "POWER")]
		public double X1
		{
			get { return _x1; }
			set { _x1 = value; }
		}

		public double X1_Safe
		{
			get
			{
                if (X1 < 0)
				{
					return 0;
				}
				return X1;
			}
		}

		#endregion

		#region Удельное активное сопротивление нулевой последовательности (мОм/м)

		private double _r0 = -1;

		[PropertyOrder(302)]
		[DynamicPropertyFilter("WireCategory", "0", "POWER")]
		[DataFieldPrimitive(Text = "R0, мОм/м", Name="SpecificActiveResistanceNullSeq", Description = "Удельное активное сопротивление нулевой последовательности, (мОм/м)", Category = "3. Расчетные параметры", DefaultValue = -1)]
		[Property(Text = "R0, мОм/м", Description = "Удельное активное сопротивление нулевой последовательности, (мОм/м)", Category = "3. Расчетные параметры", ReadOnly = true)]
		public double R0
		{
			get { return _r0; }
			set { _r0 = value; }
		}
		public double R0_Safe
		{
			get
			{
                if (R0 < 0)
				{
					return 0;
				}
				return R0;
			}
		}
		#endregion

		#region Удельное реактивное сопротивление нулевой последовательности (мОм/м)

		private double _x0 = -1;

		[DynamicPropertyFilter("WireCategory", "0", "POWER")]
		[PropertyOrder(303)]
		[DataFieldPrimitive(Text = "X0, мОм/м", Name="SpecificReactanceNullSeq", Description = "Удельное реактивное сопротивление нулевой последовательности, (мОм/м)", Category = "3. Расчетные параметры", DefaultValue = -1)]
		[Property(Text = "X0, мОм/м", Description = "Удельное реактивное сопротивление нулевой последовательности, (мОм/м)", Category = "3. Расчетные параметры", ReadOnly = true)]
		public double X0
		{
			get { return _x0; }
			set { _x0 = value; }
		}
		public double X0_Safe
		{
			get
			{
                if (X0 < 0)
				{
					return 0;
				}
				return X0;
			}
		}
		#endregion

		#region Полное удельное сопротивление петли (мОм/м)
		/// <summary>
		/// DynamicPropertyText is used both as the static grid caption of Zr and as ZrText's result
		/// for POWER, so editing it changes both. DynamicPropertyTextScs is the caption for every
		/// other category.
		/// </summary>
		const string DynamicPropertyText = "Zфаза-ноль, мОм/м";
		const string DynamicPropertyTextScs = "Полное сопротивление жилы кабеля Z, (мОм/м)";

		private double _zr = -1;

        [DataFieldPrimitive(
            Text = "Zфаза-ноль, мОм/м",
            Name = "FullSpecificResistance",
            Description = "Полное удельное сопротивление петли (мОм/м)",
            Category = "3. Расчетные параметры",
            DefaultValue = -1,
            DynamicPropertyText = true
        )]
		[PropertyOrder(304)]
		[Property(
            Text = DynamicPropertyText,
            Description = "Полное удельное сопротивление петли, (мОм/м)",
            Category = "3. Расчетные параметры",
            ReadOnly = true,
            DynamicPropertyText = true
        )]
		[DynamicPropertyFilter("WireCategory", "0","1","2", "POWER", "CONTROL", "PAIR")]
		public double Zr
		{
			get { return _zr; }
			set { _zr = value; }
		}

        /// <summary>
        /// Unlike the filter on Zr, which shows it only for POWER, CONTROL and PAIR, this switch
        /// returns the non-power caption for any non-POWER category.
        /// </summary>
        public string ZrText
        {
            get
            {
                switch (WireCategory)
                {
                    case DbWireCategory.POWER:
                        {
                            return DynamicPropertyText;
                        }
                }

                return DynamicPropertyTextScs;
            }
        }

		/// <summary>
		/// Same clamp as the other *_Safe getters: negative Zr, including the -1 default, reads as
		/// 0.
		/// </summary>
		public double Zr_Safe
		{
			get
			{
                if (Zr < 0)
				{
					return 0;
				}
				return Zr;
			}
		}
		#endregion

		#region R кабельных или скользящих контактов
		
        /// <summary>
        /// Also starts at -1 but has no *_Safe counterpart here, so readers of ContactResistance
        /// receive the raw negative value.
        /// </summary>
        private double _contactResistance = -1;

		[Property(Text = "R контактов, мОм", Description = "Активное сопротивление контактных соединений, мОм/м", Category = "3. Расчетные параметры", ReadOnly = true)]
		[DataFieldPrimitive(Text = "R контактов, мОм", DefaultValue = -1, Description = "Активное сопротивление контактных соединений, мОм/м", Category = "3. Расчетные параметры")]
		[PropertyOrder(305)]
		[DynamicPropertyFilter("WireCategory", "0", "POWER")]
		public double ContactResistance
		{
			get { return _contactResistance; }
			set { _contactResistance = value; }
		}
		#endregion

		#endregion

		#region Block record datas

		/// <summary>
		/// Carries UgoProperty and a grid Property attribute but no DataField attribute, unlike the
		/// catalogue fields above.
		/// </summary>
		[UgoProperty]
		[Property(Text = "Выводить в спецификацию", Category = "Характеристики")]
		public bool IsSpec
		{
			get { return _isSpec; }
			set { _isSpec = value; }
		}

		
		private bool _isSpec;

		#endregion

        #region Ссылка на объект в БД

        /// <summary>
        /// Stores nothing of its own: both accessors forward to base.DbId. The redeclaration
        /// carries the converter, editor, refresh and button attributes for the grid.
        /// </summary>
        [UgoProperty]
        [TypeConverter(typeof(DbIdConverter))]
        [Editor(typeof(DbIdEditor<DbIdEditorButtonHandler>), typeof(System.Drawing.Design.UITypeEditor))]
        [RefreshProperties(RefreshProperties.All)]
        [Property(Text = "Привязка к БД", Category = "Параметры БД", ReadOnly = false)]
        [PropPageButton(HandlerType = typeof(DbIdEditorButtonHandler), Text = "Привязка к БД", Icon = Galmeria.Data.Images.dbs)]
        public int DbId
        {
            get
            {
                return base.DbId;
            }
            set
            {
                base.DbId = value;
            }
        }
        #endregion

        #region Длина кабеля

            /// <summary>
            /// Length and TempLength are plain per-instance values with no DataField or Property
            /// attributes, and nothing in this class reads either of them.
            /// </summary>
            private double _length;

        public double Length
            {
                get { return _length; }
                set { _length = value; }
        }
        #endregion

        public override string ToString()
        {
            return DbName;
        }

        private double _tempLength;

        public double TempLength
        {
            get { return _tempLength; }
            set { _tempLength = value; }
        }

        /// <summary>
        /// Returns a fresh empty list on every read, so a wire contributes no child rows, and items
        /// added to the returned list are not kept.
        /// </summary>
        List<IDbSpecificationObject> IDbSpecificationObject.ChildReportObjects
        {
            get { return new List<IDbSpecificationObject>(); }
        }

        /// <summary>
        /// Builds a backslash-separated path from the mark's category name and main mark name. A
        /// missing mark or a mark with an empty MarkName yields "", and the setter ignores
        /// assignments.
        /// </summary>
        string ICategoryProvider.Category
        {
            get
            {
                if (WireMark == null)
                {
                    return "";
                }

                if (String.IsNullOrEmpty(_wireMark.MarkName))
                {
                    return "";
                }

                switch (WireCategory)
                {
                    case DbWireCategory.POWER:
                        {
                            // Power cables add a third level from the total conductor count. For
                            // example, 3 main plus 1 thin conductor gives count 4 and the path
                            // "WireCategoryName\MarkNameMain\" + GetStringOfNumber(4).
                            var count = ConductorsNumberL + ConductorsNumberPEN;

                            string category = WireMark.WireCategoryName + "\\" + WireMark.MarkNameMain +
                                "\\" + NumberToString.GetStringOfNumber(count);
                            return category;
                        }
                }
                //default category
                return WireMark.WireCategoryName + "\\" + WireMark.MarkNameMain;
            }
            set
            { }
        }
        /// <summary>
        /// Starts at 1, so a wire placed in a specification without an explicit count contributes
        /// one unit of CountType.
        /// </summary>
        double _specCount = 1;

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

        /// <summary>
        /// Fixed unit string for specification counts, the same metre abbreviation used in
        /// CountPerBox's caption.
        /// </summary>
        string ISpecEquipCountProvider.CountType
        {
            get { return "м."; }
        }

        #region IDbCable Members

        /// <summary>
        /// Returns an empty string rather than null when no mark is assigned, unlike
        /// DbConductsDesignation, which can pass null through.
        /// </summary>
        string IDbCable.DbMarkName
        {
            get
            {
                if (WireMark != null)
                {
                    return WireMark.MarkName;
                }

                return String.Empty;
            }
        }

        /// <summary>
        /// double.ToString() formats with the current culture, so 2.5 may come out as "2,5"
        /// depending on the machine's settings.
        /// </summary>
        string IDbCable.DbSectionArea
        {
            get { return SectionalAreaL.ToString(); }
        }

        string IDbCable.DbConductsDesignation
        {
            get { return ConductsDesignation; }
        }

        #endregion

        #region PropertyGridImage

        /// <summary>
        /// Raises PropertyGridImageChanged with the wire as sender. The null check skips the call
        /// when no handler is subscribed.
        /// </summary>
        void InvokePropertyGridImageChanged()
        {
            if (PropertyGridImageChanged != null)
            {
                PropertyGridImageChanged(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// Returns null when no image record is linked; otherwise it returns the linked DbImages'
        /// Image as is.
        /// </summary>
        ImageSource IPropertyGridImageProvider.PropertyGridImage
        {
            get
            {
                if (DbImageRef == null)
                {
                    return null;
                }
                return DbImageRef.Image;
            }
        }
        string IPropertyGridImageProvider.PropertyGridImagePath
        {
            get { return null; }
        }
        public event EventHandler PropertyGridImageChanged;
        #endregion
    }
}

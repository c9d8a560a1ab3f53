/*
 * A database record for cable-tray connecting sections and accessories. The FittingType value
 * drives most of its behaviour: DynamicPropertyFilter attributes compare it against listed values
 * to decide which angle and dimension fields are shown, IsCustomBend checks the angle enum that
 * belongs to it, and Category turns it into a folder path. DbGcAccessoryConverter, attached
 * through the DbConverter attribute, moves records whose type is OTHER out of this table and into
 * the DbScsGcAccessoryUnit table, then deletes them here. One static empty-object reference is
 * shared by all instances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galmeria.Acad;
using Galmeria.Data;
using Galmeria.Reflection;
using Galmeria.Studio;
using Galmeria.Studio.Forms;
using System.Drawing.Design;
using Galmeria.CAE;
using Galmeria.ObjectLib.WireCommon;


namespace Galmeria.SCS.DbObjects
{
    /// <summary>
    /// Links this record type to the converter class below, which takes accessory records out of
    /// this table.
    /// </summary>
    [DbConverter(typeof(DbGcAccessoryConverter))]
    [DataType(
        Category = @"Кабеленесущие системы\Лотки\Секции соединительные",
        Name = "ScsGcFitting",
        Text = "Лотки")]
    public class DbScsGcFitting : DbAcadDbData
    {
        static DbScsGcFitting() { }
        /// <summary>
        /// Static, so it is shared by every instance; the last SetEmptyObject call wins.
        /// </summary>
        private static IDbObject _dbEmptyRef = null;

        // секции
        private double _countPerBox = 1;
        /// <summary>
        /// Matches the DefaultValue declared on FittingType, so a new record starts as a horizontal
        /// bend section.
        /// </summary>
        private ScsGutterFittingTypeEnum _fittingType = ScsGutterFittingTypeEnum.BEND;
        private ScsBendTypeEnum _bendType;
        private ScsVerticalBendTypeEnum _verticalBendType;
        private ScsVerticalUniversalBendTypeEnum _verticalUniversalBendType;
        private double _bendAngle;
        /// <summary>
        /// An empty name means Category uses the plain accessory folder with no subfolder.
        /// </summary>
        private string _dbOtherName = "";
        private ScsGutterPassageType _gutterPassageType;

        private string _mass = String.Empty;
        private double _height = 0;
        private double _depth = 0;

        private double _heightMainBranch = 0;
        private double _widthMainBranch = 0;
        private double _heightOutBranch = 0;
        private double _widthOutBranch = 0;

        private double _height1Branch = 0;
        private double _width1Branch = 0;
        private double _height2Branch = 0;
        private double _width2Branch = 0;

        public override Type ObjectType()
        {
            return typeof(ScsGcFitting);
        }

        public override void SetEmptyObject(IDbObject emptyObject)
        {
            _dbEmptyRef = emptyObject;
        }

        public static IDbObject EmptyObjRef
        {
            get { return _dbEmptyRef; }
        }

        #region 1. Общие параметры

        [DataFieldPrimitive
            (Category = "1. Общие параметры",
            Text = "Кол-во в упаковке, шт",
            DefaultValue = 1
            )]
        [PropertyOrderAttribute(107)]
        public double CountPerBox
        {
            // Never returns zero or less: a stored value of 0 or below is reported as 1.
            get
            {
                if (_countPerBox <= 0)
                    return 1;
                else
                    return _countPerBox;
            }
            set
            {
                // Anything not greater than zero is stored as 1; for example, -3 becomes 1. NaN
                // also fails this test and becomes 1.
                if (value>0){
                    _countPerBox = value;
                } else {
                    _countPerBox = 1;
                }
            }
        }

        #endregion

        #region 2. Технические данные

        [DataFieldPrimitive(
			Category = "2. Технические данные", 
			Text = "Тип соединительной секции",
            DefaultValue = ScsGutterFittingTypeEnum.BEND)]
        [PropertyOrder(201)]
        public ScsGutterFittingTypeEnum FittingType
        {
            get
            {
                return _fittingType;
            }
            set
            {
                // Goes through SetCategoryChangedValue because Category is computed from
                // FittingType.
                SetCategoryChangedValue(ref _fittingType, value);
            }
        }

        /// <summary>
        /// Integer mirror of FittingType. The unchecked cast keeps unknown ints as they are, and
        /// those fall through every switch below.
        /// </summary>
        public int FittingTypeDbEnum
        {
            get
            {
                return (int)FittingType;
            }
            set
            {
                FittingType = (ScsGutterFittingTypeEnum)value;
            }
        }

        /// <summary>
        /// Shown only for the single FittingType value in the filter. For OTHER records it becomes
        /// a subfolder in Category and is copied by the converter.
        /// </summary>
        [DataFieldPrimitive(
			Category = "2. Технические данные", 
			Text = "Тип аксессуара")]
        [PropertyOrder(202)]
        [DynamicPropertyFilter("FittingType", "5")]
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

        /// <summary>
        /// This property, VerticalBendType and VerticalUniversalBendType share the same caption and
        /// PropertyOrder 203. Each one is filtered to different FittingType values, so the angle
        /// editor shown depends on the fitting type.
        /// </summary>
        [DataFieldPrimitive(Category = "2. Технические данные",
            Text = "Угол поворота, град.",
            DefaultValue = ScsBendTypeEnum.DIRECT)]
        [PropertyOrder(203)]
        [DynamicPropertyFilter("FittingType", new string[] { "1" })]
        public ScsBendTypeEnum BendType
        {
            get { return _bendType; }
            set { _bendType = value; }
        }

        public int BendTypeDbEnum
        {
            get { return (int)BendType; }
            set { BendType = (ScsBendTypeEnum)value; }
        }

        [DataFieldPrimitive(Category = "2. Технические данные",
            Text = "Угол поворота, град.",
            DefaultValue = ScsVerticalBendTypeEnum.ANGLE_90)]
        [DynamicPropertyFilter("FittingType", new string[] { "2", "7" })]
        [PropertyOrder(203)]
        public ScsVerticalBendTypeEnum VerticalBendType
        {
            get { return _verticalBendType; }
            set { _verticalBendType = value; }
        }

        public int VerticalBendTypeDbEnum
        {
            get { return (int)VerticalBendType; }
            set { VerticalBendType = (ScsVerticalBendTypeEnum)value; }
        }

        [DataFieldPrimitive(Category = "2. Технические данные",
            Text = "Угол поворота, град.",
            DefaultValue = ScsVerticalUniversalBendTypeEnum.ANGLE_90)]
        [DynamicPropertyFilter("FittingType", new string[] { "12" })]
        [PropertyOrder(203)]
        public ScsVerticalUniversalBendTypeEnum VerticalUniversalBendType
        {
            get { return _verticalUniversalBendType; }
            set { _verticalUniversalBendType = value; }
        }

        public int VerticalUniversalBendTypeDbEnum
        {
            get { return (int)VerticalUniversalBendType; }
            set { VerticalUniversalBendType = (ScsVerticalUniversalBendTypeEnum)value; }
        }

        /// <summary>
        /// Shown only when IsCustomBend reports true, that is, when the relevant angle enum is set
        /// to OTHER.
        /// </summary>
        [DataFieldPrimitive(Category = "2. Технические данные",
            Text = "Угол")]
        [DynamicPropertyFilter("IsCustomBend", "True")]
        [PropertyOrder(204)]
        public double BendAngle
        {
            get { return _bendAngle; }
            set { _bendAngle = value; }
        }

        /// <summary>
        /// A hidden, read-only computed field that exists so the BendAngle filter has a value to
        /// test.
        /// </summary>
        [DataFieldPrimitive(Category = "2. Технические данные",
            Text = "IsCustomBend",
            Visible = false,
            ReadOnly = true)]
        public bool IsCustomBend
        {
            get
            {
                // Only the angle enum that matches the current type is checked. For example, a
                // BEND fitting whose VerticalBendType is OTHER still returns false, because only
                // BendType is looked at.
                switch (FittingType)
                {
                    case ScsGutterFittingTypeEnum.BEND:
                        if (BendType == ScsBendTypeEnum.OTHER) return true;
                        break;
                    case ScsGutterFittingTypeEnum.VERTICAL_BEND_INNER:
                    case ScsGutterFittingTypeEnum.VERTICAL_BEND_OUTER:
                        if (VerticalBendType == ScsVerticalBendTypeEnum.OTHER) return true;
                        break;
                    case ScsGutterFittingTypeEnum.VERTICAL_BENT_UNIVERSE:
                        if (VerticalUniversalBendType == ScsVerticalUniversalBendTypeEnum.OTHER) return true;
                        break;
                }

                // Types not listed in the switch, such as JOINT or CROSS, never count as a custom
                // bend.
                return false;
            }
        }

        #region Переходы

        [DataFieldPrimitive(
			Category = "2. Технические данные", 
			Text = "Тип перехода")]
		[PropertyOrder(205)]
        [DynamicPropertyFilter("FittingType", "10")]
        public ScsGutterPassageType GutterPassageType
        {
            get
            {
                return _gutterPassageType;
            }
            set
            {
                _gutterPassageType = value;
            }
        }

        public int GutterPassageTypeDbEnum
        {
            get
            {
                return (int)GutterPassageType;
            }
            set
            {
                GutterPassageType = (ScsGutterPassageType)value;
            }
        }

        #endregion

        /// <summary>
        /// An auto-property. With Negate set, the filter hides it for the listed FittingType values
        /// and shows it for every other value.
        /// </summary>
        [PropertyOrder(206)]
        [DataFieldPrimitive(Category = "2. Технические данные",
            Text = "Поставляется с крышкой")]
        [DynamicPropertyFilter("FittingType", new string[] { "6", "9", "8", "5" }, Negate = true)]
        public bool IsCovered { get; set; }

        #endregion

        #region 3. Механические данные

        [DataFieldPrimitive(
			Category = "3. Механические данные",
			Text = "Масса, кг")]
        [PropertyOrder(300)]
        public override string Mass
        {
            get { return _mass; }
            set { _mass = value; }
        }

        #endregion

        #region 4. Геометрия секции

        /// <summary>
        /// Height and Depth, the main and outgoing branch pairs, and the 1 and 2 branch pairs are
        /// each filtered to a different set of FittingType values. Which dimension set a record
        /// uses therefore depends on its type.
        /// </summary>
        [DataFieldPrimitive(
			Category = "4. Габариты",
			Text = "Высота борта, мм")]
        [DynamicPropertyFilter("FittingType", new string[] { "1", "2", "6", "7", "8", "12" })]
        [PropertyOrder(401)]
        public double Height
        {
            get { return _height; }
            set { _height = value; }
        }

        [DataFieldPrimitive(Category = "4. Габариты",
            Text = "Ширина элемента, мм")]
        [DynamicPropertyFilter("FittingType", new string[] { "1", "2", "6", "7", "8", "12" })]
        [PropertyOrder(402)]
        public double Depth
        {
            get { return _depth; }
            set { _depth = value; }
        }

        [DataFieldPrimitive(
			Category = "4. Габариты основной ветки",
			Text = "Высота борта, мм")]
        [DynamicPropertyFilter("FittingType", new string[] { "3", "10", "11" })]
        [PropertyOrder(406)]
        public double HeightMainBranch
        {
            get { return _heightMainBranch; }
            set { _heightMainBranch = value; }
        }

        [DataFieldPrimitive(
			Category = "4. Габариты основной ветки",
			Text = "Ширина элемента, мм")]
        [DynamicPropertyFilter("FittingType", new string[] { "3", "10", "11" })]
        [PropertyOrder(407)]
        public double WidthMainBranch
        {
            get { return _widthMainBranch; }
            set { _widthMainBranch = value; }
        }

        [DataFieldPrimitive(
			Category = "5. Габариты отходящей ветки",
			Text = "Высота борта, мм")]
        [DynamicPropertyFilter("FittingType", new string[] { "3", "10", "11" })]
        [PropertyOrder(508)]
        public double HeightOutBranch
        {
            get { return _heightOutBranch; }
            set { _heightOutBranch = value; }
        }

        [DataFieldPrimitive(
			Category = "5. Габариты отходящей ветки",
			Text = "Ширина элемента, мм")]
        [DynamicPropertyFilter("FittingType", new string[] { "3", "10", "11" })]
        [PropertyOrder(509)]
        public double WidthOutBranch
        {
            get { return _widthOutBranch; }
            set { _widthOutBranch = value; }
        }

        /// <summary>
        /// Although the category names match those of the main and outgoing branch fields, these
        /// use their own filter value and PropertyOrder numbers 210 to 213.
        /// </summary>
        [DataFieldPrimitive(
			Category = "4. Габариты основной ветки",
			Text = "Высота борта, мм")]
        [DynamicPropertyFilter("FittingType", "4")]
        [PropertyOrder(210)]
        public double Height1Branch
        {
            get { return _height1Branch; }
            set { _height1Branch = value; }
        }

        [DataFieldPrimitive(
			Category = "4. Габариты основной ветки",
			Text = "Ширина элемента, мм")]
        [DynamicPropertyFilter("FittingType", "4")]
        [PropertyOrder(211)]
        public double Width1Branch
        {
            get { return _width1Branch; }
            set { _width1Branch = value; }
        }

        [DataFieldPrimitive(
			Category = "5. Габариты отходящей ветки",
			Text = "Высота борта, мм")]
        [DynamicPropertyFilter("FittingType", "4")]
        [PropertyOrder(212)]
        public double Height2Branch
        {
            get { return _height2Branch; }
            set { _height2Branch = value; }
        }

        [DataFieldPrimitive(
			Category = "5. Габариты отходящей ветки",
			Text = "Ширина элемента, мм")]
        [DynamicPropertyFilter("FittingType", "4")]
        [PropertyOrder(213)]
        public double Width2Branch
        {
            get { return _width2Branch; }
            set { _width2Branch = value; }
        }

        #endregion

        #region Category

        public override string Category
        {
            get
            {
                // Builds "type folder\base category". For example, an OTHER record named "Крепеж"
                // with base category "Серия А" gives "Аксессуары\Крепеж\Серия А".
                string category = string.Empty;

                switch (FittingType)
                {
                    case ScsGutterFittingTypeEnum.BEND:
                        category += @"Секции угловые горизонтальные"; break;

                    case ScsGutterFittingTypeEnum.VERTICAL_BEND_INNER:
                        category += @"Секции угловые вертикальные внутренние"; break;

                    case ScsGutterFittingTypeEnum.VERTICAL_BEND_OUTER:
                        category += @"Секции угловые вертикальные внешние"; break;

                    case ScsGutterFittingTypeEnum.VERTICAL_BENT_UNIVERSE:
                        category += @"Секции угловые вертикальные универсальные"; break;

                    case ScsGutterFittingTypeEnum.TRIPLE:
                        category += @"Секции Т-образные горизонтальные"; break;

                    case ScsGutterFittingTypeEnum.CROSS:
                        category += @"Секции Х-образные горизонтальные"; break;

                    case ScsGutterFittingTypeEnum.JOINT:
                        category += @"Соединения на стык"; break;

                    case ScsGutterFittingTypeEnum.CORK:
                        category += @"Торцевые заглушки"; break;

                    case ScsGutterFittingTypeEnum.COLLAR:
                        category += @"Хомуты"; break;

                    case ScsGutterFittingTypeEnum.HORIZONTAL_PASSAGE:
                        category += @"Секции соединительные переходные горизонтальные"; break;

                    case ScsGutterFittingTypeEnum.VERTICAL_PASSAGE:
                        category += @"Секции соединительные переходные вертикальные"; break;

                    case ScsGutterFittingTypeEnum.OTHER:
                        // With no accessory name the record goes straight into the accessory
                        // folder instead of a named subfolder.
                        if (string.IsNullOrEmpty(DbOtherName))
                        {
                            category += @"Аксессуары";
                        }
                        else
                        {
                            category += @"Аксессуары\" + DbOtherName;
                        }
                        break;
                }

                // The separator is always added, so an unlisted FittingType gives a path starting
                // with "\", and an empty base category leaves a trailing "\".
                category += string.Concat("\\", base.Category);

                return category;
            }
        }

        #endregion

        public override string ToString()
        {
            return DbName;
        }
    }

    /// <summary>
    /// Конвертор данных для переноса всех аксессуаров в соответствующие таблицы
    /// </summary>
    public class DbGcAccessoryConverter : IDbConverter
    {
        /// <summary>
        /// Works in two passes over the source table. The first pass copies every OTHER-type record
        /// into a new DbScsGcAccessoryUnit, carrying its base data, CountPerBox, DbOtherName and
        /// Mass. The second pass removes the originals. Collecting the records first means
        /// DataObjects is not changed while it is being enumerated. Records of any other fitting
        /// type are left untouched.
        /// </summary>
        public void Convert(IDataTypedSource dataTypedSource)
        {
            IDataTypedSource dtsAccessory = null;
            List<IDataObject> objectToRemove = new List<IDataObject>();

            //конвертируем
            foreach (IDataObject dataObject in dataTypedSource.DataObjects)
            {
                // Each data object of this source is assumed to hold a DbScsGcFitting; the result
                // is used without a null check.
                DbScsGcFitting oldDataObj = dataObject.Object as DbScsGcFitting;
                if (oldDataObj.FittingType == ScsGutterFittingTypeEnum.OTHER)
                {
                    //если тип записи - аксессуар
                    objectToRemove.Add(dataObject);

                    DbScsGcAccessoryUnit accessoryUnitData = new DbScsGcAccessoryUnit();
                    accessoryUnitData.SetDbDataFrom(oldDataObj);
                    // CountPerBox is read through its getter, so the copied value is at least 1.
                    accessoryUnitData.CountPerBox = oldDataObj.CountPerBox;
                    accessoryUnitData.DbOtherName = oldDataObj.DbOtherName;
                    accessoryUnitData.Mass = oldDataObj.Mass;

                    //копируем в новую таблицу
                    if (dtsAccessory == null)
                    {
                        // Looked up once, through the first matching record's data source. When no
                        // record is OTHER, the accessory table is never accessed.
                        dtsAccessory =
                            dataObject.DataTypedSource.
                            DataSource.DataTypedSources[typeof(DbScsGcAccessoryUnit)];
                    }

                    IDataObject newDataObject = dtsAccessory.AddNewDataObject();
                    newDataObject.SaveObject(accessoryUnitData);
                    // The image file is copied only if the old one exists and the new record has
                    // none yet, so an existing image is never overwritten.
                    if (System.IO.File.Exists(dataObject.PropertyGridImagePath) && !System.IO.File.Exists(newDataObject.PropertyGridImagePath))
                        System.IO.File.Copy(dataObject.PropertyGridImagePath, newDataObject.PropertyGridImagePath);
                }
            }

            //удаляем из старой таблицы
            foreach (var dataObject in objectToRemove)
            {
                dataTypedSource.RemoveDataObject(dataObject);
            }
        }

        public int PriorityLevel
        {
            get { return 0; }
        }
    }


}

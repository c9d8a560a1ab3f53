/*
 * Obsolete database record for a data (SCS) cable, kept so older tables can be read through
 * OldScsCordTableConverter; ObjectType pairs it with ScsCord. Fields default to empty strings, one
 * per box, copper medium, 4 pairs and 8 cores, so a fresh record never returns null text. The
 * property grid shows the attributed properties in PropertyOrder order. Category, the spec
 * description, the IDbCable members and the grid image are all derived from the stored fields, so
 * changing EnvType or DbSeries moves the record to a different category. The record holds one
 * static empty object shared by every instance.
 */
using System;
using System.Windows.Media;
using Galmeria.CAE;
using Galmeria.Data;
using Galmeria.Electrica;
using Galmeria.SCS.DbObjects;
using Galmeria.Studio.Forms;
using Galmeria.Reflection;
using Galmeria.Wpf.PropertyGrid.Editors;

namespace Galmeria.SCS.DbObjects
{
    [Obsolete]
    [DbConverter(typeof(OldScsCordTableConverter))]
    [DataType(Name = "Кабели и провода (СКС)", Text = "Кабели информационные", Category = "Кабельно-проводниковая продукция", Visible = false)]
    class DbScsCord : DbObject, IDbCable, IPropertyGridImageProvider
    {
        /// <summary>
        /// Static, so it is one value for all records; it stays null until SetEmptyObject runs.
        /// </summary>
        private static IDbObject _dbEmptyRef;
        private string _Name = "";
        private string _shortName = "";
        private string _dbComment = "";
        private string _Description = "";
        private string _dbSeries = "";
        private string _Standart = "";
        private string _dbCode = "";

        /// <summary>
        /// Starts at 1 because CountPerBox treats any value of 0 or less as 1.
        /// </summary>
        private double _countPerBox = 1;
        private string _Manufacturer = "";

        /// <summary>
        /// Left null until a cable system is assigned; the grid edits it as a parent field.
        /// </summary>
        private ScsCableSystemType _cableSystemType;
        private CordTypeEnum _envType = CordTypeEnum.CUPRUM;
        private int _cordPairCount = 4;
        private int _cordCordCount = 8;
        private double _cabelDiameter;
        private string _Mass = "";

        public override Type ObjectType()
        {
            return typeof(ScsCord);
        }

        /// <summary>
        /// An instance method writing the static empty reference, so the last caller sets it for
        /// every instance.
        /// </summary>
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            _dbEmptyRef = emptyObject;
        }

        public static IDbObject EmptyObjRef
        {
            get { return _dbEmptyRef; }
        }

        [DataFieldPrimitive(Name = "Name", Text = "Наименование (Тип)", Category = "1. Общие параметры", Main = true)]
        [PropertyOrder(100) ]
        public override string DbName
        {
            get { return _Name; }
            set { _Name = value; }
        }

        [PropertyOrder(101)]
        [DataFieldPrimitive(Text = "Короткое имя", Category = "1. Общие параметры")]
        public string ShortName
        {
            get { return _shortName; }
            set { _shortName = value; }
        }

        [DataFieldPrimitive(Text = "Описание", Category = "1. Общие параметры",
            EditorType = typeof(MultilineEditor),
            MaxLength = 4096)]
        [PropertyOrder(102) ]
        public string DbComment
        {
            get { return _dbComment; }
            set { _dbComment = value; }
        }

        [DataFieldPrimitive(Name = "Description", Text = "Описание в спец.", Category = "1. Общие параметры",
            MaxLength = 4096)]
        [PropertyOrder(103)]
        public string DbSpecDescription
        {
            get { return _Description; }
            set { _Description = value; }
        }

        /// <summary>
        /// Picks the first text that is neither null nor empty: the spec description, then the
        /// comment, then the name. Example: spec description "" and comment "Cat" give "Cat".
        /// DbName is returned even when it is empty.
        /// </summary>
        [SpecField(Text = "Description Or DbComment Or DbName [Empty]", Category = "1. Общие параметры")]
        public string DbSpecDescriptionOrDbDescriptionOrDbName
        {
            get
            {
                if (!string.IsNullOrEmpty(DbSpecDescription))
                    return DbSpecDescription;

                if (!string.IsNullOrEmpty(DbComment))
                    return DbComment;

                return DbName;
            }
        }

        [DataFieldPrimitive(Text = "Серия", Category = "1. Общие параметры")]
        [PropertyOrder(104)]
        public string DbSeries
        {
            get { return _dbSeries; }
            // Goes through SetCategoryChangedValue because the series is part of Category.
            set { SetCategoryChangedValue(ref _dbSeries, value); }
        }

        [DataFieldPrimitive(Text = "Нормативный документ", Category = "1. Общие параметры")]
        [PropertyOrder(105)]
        public string Standart
        {
            get { return _Standart; }
            set { _Standart = value; }
        }

        [DataFieldPrimitive(Name = "Code", Text = "Код оборудования, изделия, материала", Category = "1. Общие параметры")]
        [PropertyOrder(106)]
        public string DbCode
        {
            get { return _dbCode; }
            set { _dbCode = value; }
        }

        [DataOldImageFieldName("DbImage")]
        [PropertyOrder(107)]
        [DataFieldParent(Text = "Изображение", Category = "1. Общие параметры", MainImage = true)]
        public virtual DbImages DbImageRef
        {
            get; set;
        }

        /// <summary>
        /// Value of at most zero can never be stored or read back; both accessors turn it into 1.
        /// Example: setting 0 or -5 stores 1, setting 305 stores 305. ScsCord relies on this value
        /// when it rounds lengths up to whole coils.
        /// </summary>
        [DataFieldPrimitive(Text = "Кол-во в бухте, м", Category = "1. Общие параметры", DefaultValue = 1.0)]
        [PropertyOrder(105)]
        public double CountPerBox
        {
            // Guards values that got past the setter, for instance through serialization that
            // writes the field directly.
            get
            {
                if (_countPerBox <= 0)
                {
                    return 1;
                }
                return _countPerBox;
            }
            set
            {
                if (value > 0)
                {
                    _countPerBox = value;
                }
                else
                {
                    _countPerBox = 1;
                }
            }
        }

        [DataFieldPrimitive(Text = "Производитель", Category = "1. Общие параметры")]
        [PropertyOrder(108)]
        public string Manufacturer
        {
            get { return _Manufacturer; }
            set { _Manufacturer = value; }
        }

        /// <summary>
        /// Кабельная система
        /// </summary>
        [PropertyOrder(200)]
        [DataFieldParent(Text = "Кабельная система", Category = "2. Технические данные")]
        public virtual ScsCableSystemType CableSystemType
        {
            get { return _cableSystemType; }
            set { _cableSystemType = value; }
        }

        [PropertyOrder(201)]
        [DataFieldPrimitive(Text = "Среда передачи данных", Category = "2. Технические данные", DefaultValue = CordTypeEnum.CUPRUM)]
        public CordTypeEnum EnvType
        {
            get { return _envType; }
            // Uses SetCategoryChangedValue because the medium decides the first part of Category.
            set { SetCategoryChangedValue(ref _envType, value); }
        }

        #region IDbCord Members
        /// <summary>
        /// Integer view of EnvType; both directions are plain casts.
        /// </summary>
        public int EnvTypeDbEnum
        {
            get
            {
                return (int)EnvType;
            }
            set
            {
                // The cast does no range check, so an integer with no named CordTypeEnum member is
                // stored as it is and Category then treats it as copper.
                EnvType = (CordTypeEnum)value;
            }
        }
        #endregion

        /// <summary>
        /// Кол-во пар
        /// </summary>
        [DataFieldPrimitive(Text = "Кол-во пар", Category = "2. Технические данные")]
        [PropertyOrder(202)]
        public int CordPairCount
        {
            get { return _cordPairCount; }
            set { _cordPairCount = value; }
        }

        /// <summary>
        /// Кол-во жил для 25-парного кабеля
        /// </summary>
        [DataFieldPrimitive(Text = "Кол-во жил", Category = "2. Технические данные")]
        [PropertyOrder(203) ]
        public int CordCordCount
        {
            get { return _cordCordCount; }
            set { _cordCordCount = value; }
        }

        /// <summary>
        /// Диаметр в мм
        /// </summary>
        [DataFieldPrimitive(Text = "Диаметр кабеля, мм", Category = "2. Технические данные")]
        [PropertyOrder(204) ]
        public double Diameter
        {
            get { return _cabelDiameter; }
            set { _cabelDiameter = value; }
        }

        /// <summary>
        /// Сопротивление кабеля, Ом/км
        /// </summary>
        [DataFieldPrimitive(Text = "Сопротивление кабеля, мОм/м", Category = "2. Технические данные")]
        [PropertyOrder(205)]
        [DynamicPropertyFilter("EnvType", "1")]
        public double Resistance { get; set; }

        /// <summary>
        /// Kept as free text, so it is not parsed or checked for units.
        /// </summary>
        [DataFieldPrimitive(Text = "Масса", Category = "2. Технические данные")]
        [PropertyOrder(206) ]
        public string Mass
        {
            get { return _Mass; }
            set { _Mass = value; }
        }

        /// <summary>
        /// Builds the catalogue path from the medium and the series. Example: OPTIC with series
        /// "S1" gives the optic word, a backslash, then "S1"; any other medium with an empty series
        /// gives just the copper word.
        /// </summary>
        public override string Category
        {
            get
            {
                // Only OPTIC counts as optical; every other EnvType value falls to the copper
                // branch.
                string cord = (EnvType == CordTypeEnum.OPTIC ? "Оптические" : "Медные");
                if (!string.IsNullOrEmpty(DbSeries))
                    return string.Format(@"{0}\{1}", cord, DbSeries);
                return cord;
            }
        }

        /// <summary>
        /// For IDbCable the series doubles as the mark name.
        /// </summary>
        string IDbCable.DbMarkName {
            get { return DbSeries; }
        }

        /// <summary>
        /// The diameter in millimetres is passed as the section area text; double.ToString uses the
        /// current culture, so the decimal separator follows the user's settings.
        /// </summary>
        string IDbCable.DbSectionArea
        {
            get { return Diameter.ToString(); }
        }

        string IDbCable.DbConductsDesignation
        {
            // Data cables carry no conductor designation, so this is always an empty string.
            get { return string.Empty; }
        }

        /// <summary>
        /// Gives null when no image record is linked, so the grid shows no picture rather than
        /// failing.
        /// </summary>
        ImageSource IPropertyGridImageProvider.PropertyGridImage
        {
            get
            {
                if (DbImageRef == null)
                    return null;

                return DbImageRef.Image;
            }
        }

        /// <summary>
        /// Always null, as the image comes only from PropertyGridImage.
        /// </summary>
        string IPropertyGridImageProvider.PropertyGridImagePath
        {
            get { return null; }
        }

        /// <summary>
        /// Raised only through InvokePropertyGridImageChanged.
        /// </summary>
        public event EventHandler PropertyGridImageChanged;

        private void InvokePropertyGridImageChanged()
        {
            if (PropertyGridImageChanged != null)
            {
                PropertyGridImageChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Returns DbName, which defaults to an empty string, so lists show an empty caption for a
        /// record without a name.
        /// </summary>
        public override string ToString()
        {
            return DbName;
        }
    }
}

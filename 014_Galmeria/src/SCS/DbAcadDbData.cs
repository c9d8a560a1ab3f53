/*
 * Abstract base for catalog entries that holds the shared descriptive data: name, series,
 * descriptions, normative document, code, manufacturer, an image reference and an abstract mass
 * that derived types must store. Attributes expose each value to the property grid and to
 * data-field mapping. Category returns the series, and DbSeries is set through the base helper
 * SetCategoryChangedValue, so the series is the root of the category path that derived types
 * extend. SetDbDataFrom copies every settable value declared here from another instance through
 * the property setters, so the same notifications fire as on manual edits. For the property grid,
 * the image comes from DbImageRef; no image path is supplied.
 */
using System;
using System.ComponentModel;
using Galmeria.CAE;
using Galmeria.Data;
using Galmeria.Reflection;
using Galmeria.Studio.Forms;
using Galmeria.Utils;
using Galmeria.Wpf.PropertyGrid.Editors;
using Galmeria.Studio;

namespace Galmeria.SCS
{
    /// <summary>
    /// Преобразованный тип объекта.
    /// </summary>
    public abstract class DbAcadDbData : DbObject, IPropertyGridImageProvider
    {
        #region Fields

        /// <summary>
        /// Backing fields start as empty strings, so the getters return "" rather than null until a
        /// value is assigned.
        /// </summary>
        private string _name = "";
        private string _dbSeries = "";

        /// <summary>
        /// Always null, so no image path is offered; the image itself comes from PropertyGridImage
        /// at the end of the class.
        /// </summary>
        string IPropertyGridImageProvider.PropertyGridImagePath
        {
            get { return null; }
        }

        private string _description = "";
        /// <summary>
        /// Holds the handlers added through the public PropertyGridImageChanged accessors.
        /// </summary>
        private event EventHandler _propertyGridImageChanged;
        private string _dbSpecDescription = "";
        private string _dbDocument = "";
        private string _code = "";
        private string _manufacturer = "";

        #endregion Fields

        #region Properties

        /// <summary>
        /// Масса.
        /// </summary>
        public abstract string Mass { get; set; }

        /// <summary>
        /// Наименование.
        /// </summary>
        [PropertyAttribute(Name = "Name", Text = "Наименование", Category = "1. Общие параметры")]
        [PropertyOrder(99)]
        [DataFieldPrimitive(Name = "Name", Text = "Наименование", Main = true, Category = "1. Общие параметры")]
        public override string DbName
        {
            get { return _name; }
            // The change is announced under the name "Text", not "DbName". There is no equality
            // check, so every assignment raises it, even when the value is the same.
            set
            {
                _name = value;
                OnPropertyChanged("Text");
            }
        }

        /// <summary>
        /// Серия.
        /// </summary>
        [Property(Text = "Серия", Name = "Series", Category = "1. Общие параметры")]
        [PropertyOrder(101)]
        [DataFieldPrimitive(Text = "Серия", Name = "Series", Category = "1. Общие параметры")]
        public string DbSeries
        {
            get { return _dbSeries; }
            // Goes through the base helper used for values that feed Category, because Category
            // here returns the series itself.
            set { SetCategoryChangedValue(ref _dbSeries, value); }
        }

        /// <summary>
        /// Описание.
        /// </summary>
        [PropertyOrder(103)]
        [DataFieldPrimitive(Text = "Описание", Name = "Description", EditorType = typeof(MultilineEditor), MaxLength = 4096, Category = "1. Общие параметры")]
        [Editor(typeof(MultilineEditor), typeof(System.Windows.FrameworkElement))]
        [Property(Text = "Описание", Name = "Description", EditorType = typeof(MultilineEditor), Category = "1. Общие параметры")]
        public string DbDescription
        {
            get { return _description; }
            // A plain assignment with no change notification, unlike DbName and DbSeries.
            set { _description = value; }
        }


        /// <summary>
        /// Описание для спецификации.
        /// </summary>
        [PropertyAttribute(Text = "Описание в спецификации", Name = "SpecDescription", Category = "1. Общие параметры")]
        [PropertyOrder(103)]
        [DataFieldPrimitive(Text = "Описание в спецификации", Name = "SpecDescription", Category = "1. Общие параметры")]
        public string DbSpecDescription
        {
            get { return _dbSpecDescription; }
            set { _dbSpecDescription = value; }
        }

        /// <summary>
        /// Исключительно для спецификации
        /// </summary>
        [SpecField(Text = "DbSpecDescription/DbDescription/DbName {Empty}", Category = "1. Общие параметры")]
        public string DbSpecDescriptionOrDbDescriptionOrDbName
        {
            get
            {
                // IsNullOrEmpty treats null and "" alike. Example: spec description "" and
                // description "Steel" gives "Steel". If both are empty, DbName is returned, which
                // may itself be "".
                if (!string.IsNullOrEmpty(DbSpecDescription))
                    return DbSpecDescription;
                if (!string.IsNullOrEmpty(DbDescription))
                    return DbDescription;
                return DbName;
            }
        }

        /// <summary>
        /// Нормативный документ.
        /// </summary>
        [PropertyAttribute(Text = "Нормативный документ", Name = "DbDocument", Category = "1. Общие параметры")]
        [DataFieldPrimitive(Text = "Нормативный документ", Name = "DbDocument", Category = "1. Общие параметры")]
        [PropertyOrder(104)]
        public string DbDocument
        {
            get { return _dbDocument; }
            set { _dbDocument = value; }
        }

        /// <summary>
        /// Код оборудования, изделия, материала.
        /// </summary>
        [PropertyAttribute(Text = "Код оборудования, изделия, материала", Category = "1. Общие параметры")]
        [DataFieldPrimitive(Text = "Код оборудования, изделия, материала", Category = "1. Общие параметры")]
        [PropertyOrder(106)]
        public string Code
        {
            get { return _code; }
            set { _code = value; }
        }

        /// <summary>
        /// Производитель.
        /// </summary>
        [PropertyAttribute(Text = "Производитель", Category = "1. Общие параметры")]
        [DataFieldPrimitive(Text = "Производитель", Category = "1. Общие параметры")]
        [PropertyOrder(107)]
        public string Manufacturer
        {
            get { return _manufacturer; }
            set { _manufacturer = value; }
        }

        #endregion Properties

        #region Обработчик события

        /// <summary>
        /// Обработчик события - изменения изображения.
        /// </summary>
        public event EventHandler PropertyGridImageChanged
        {
            add { _propertyGridImageChanged += value; }
            remove { _propertyGridImageChanged -= value; }
        }

        /// <summary>
        /// The null check skips raising when no handler is attached. The sender is this instance
        /// and the args are EventArgs.Empty.
        /// </summary>
        private void OnPropertyGridImageChanged()
        {
            if (_propertyGridImageChanged != null)
                _propertyGridImageChanged(this, EventArgs.Empty);
        }

        #endregion Обработчик события

        #region Copy data

        /// <summary>
        /// Установить данные объекта, аналогично объекта data. Устанавливаются 
        /// конкретные данные объекта DbAcadDbData
        /// </summary>
        /// <param name="data">Объект DbAcadDbData копирования данных</param>
        internal void SetDbDataFrom(DbAcadDbData data)
        {
           // data must be non-null. Copying through the setters means DbName raises its "Text"
           // notification and DbSeries passes through SetCategoryChangedValue. Mass is assigned
           // through the derived override. Values declared only in derived types are not copied
           // here.
           DbName = data.DbName;
           DbSeries = data.DbSeries;
           DbDescription = data.DbDescription;
           DbSpecDescription = data.DbSpecDescription;
           DbDocument = data.DbDocument;
           Code = data.Code;
           Manufacturer = data.Manufacturer;
           DbImageRef = data.DbImageRef;
           Mass = data.Mass;
        }

        /// <summary>
        /// Virtual, so derived types may override it. Null means no image, and PropertyGridImage
        /// then returns null.
        /// </summary>
        [DataOldImageFieldName("DbImage")]
        [DataFieldParent(Text = "Изображение", Category = "1. Общие параметры", MainImage = true)]
        [Property(Text = "Изображение", Category = "1. Общие параметры")]
        [PropertyOrder(120)]
        public virtual DbImages DbImageRef { get; set; }


        #endregion Copy data
        #region IInstrumentItem member

        /// <summary>
        /// Категория объекта - используется для формирования путей с категориями.
        /// </summary>
        public override string Category
        {
            // Derived types can build on this value; for example, the fitting type appends a
            // backslash and a type name.
            get { return DbSeries; }
        }        
        #endregion IInstrumentItem member


        #region IPropertyGridImageProvider Members
        System.Windows.Media.ImageSource IPropertyGridImageProvider.PropertyGridImage
        {
            // Null-safe: with no image reference, the grid image is null rather than an exception.
            get { return (DbImageRef == null) ? null : DbImageRef.Image; }
        }
        #endregion        
    }
}

/*
 * Holds the database record for a camera objective lens: naming, series, description, spec text,
 * standard, code, image, manufacturer, focal distance and mass. It maps to the OpsObjectiveLens
 * object type and reports its series as its category. It offers a fallback text for specifications
 * and supplies the property-grid image from the referenced DbImages. The empty-object reference is
 * kept in a static field, so it is shared by every lens record rather than held per instance.
 */
using System;
using System.ComponentModel;
using System.Windows.Media;

using Galmeria.Acad;
using Galmeria.Controls.UI;
using Galmeria.Data;
using Galmeria.Data.UI;
using Galmeria.Reflection;
using Galmeria.Studio.Forms;
using Galmeria.Studio;
using Galmeria.Wpf.PropertyGrid.Editors;
using Galmeria.CAE;

namespace Galmeria.OPS.DbObjects
{
    [DataType(Name = "DbOpsObjectiveLens", Text = "Объективы", Category = "Устройства\\Видеонаблюдение")]
    public class DbOpsObjectiveLens : DbObject, IPropertyGridImageProvider
    {
        private string _dbSeries = "";
        private string _Standart = "";
        private string _dbCode = "";

        /// <summary>
        /// Static, so SetEmptyObject called on any instance replaces the single value that
        /// EmptyObjRef returns for all of them.
        /// </summary>
        private static IDbObject _dbEmptyRef;

        /// <summary>
        /// Starts the text fields as "" rather than null. DbName is not set here, so it stays null
        /// until it is assigned.
        /// </summary>
        public DbOpsObjectiveLens()
        {
            this.DbComment = "";
            this.DbSpecDescription = "";
            this.Manufacturer = "";
            this.Mass = "";
        }

        /// <summary>
        /// Links the record to a database id. The editor and converter handle input, and
        /// RefreshProperties.All makes the grid reload every property after the id changes.
        /// </summary>
        [PropPageButton(Text = "Привязка к БД", Icon = Data.Images.DataBaseView24, HandlerType = typeof(DbIdEditorButtonHandler))]
        [Property(Text = "Привязка к БД", Category = CAE.DbCategories.CommonParameter)]
        [TypeConverter(typeof(DbIdConverter))]
        [Editor(typeof(DbIdEditor<DbIdEditorButtonHandler>), typeof(System.Drawing.Design.UITypeEditor))]
        [RefreshProperties(RefreshProperties.All)]
        public int DbId { get; set; }

        /// <summary>
        /// Names the type of the object this record describes.
        /// </summary>
        public override Type ObjectType()
        {
            return typeof(OpsObjectiveLens);
        }

        public override void SetEmptyObject(IDbObject emptyObject)
        {
            _dbEmptyRef = emptyObject;
        }

        public static IDbObject EmptyObjRef
        {
            get
            {
                return _dbEmptyRef;
            }
        }

        [PropertyOrder(101)]
        [DataFieldPrimitive(Name = "DbName", Text = "Наименование (Тип)", Main = true, Category = "1. Общие параметры")]
        public override string DbName { get; set; }

        [PropertyOrder(102)]
        [DataFieldPrimitive(Text = "Серия", Category = "1. Общие параметры")]
        public string DbSeries 
        {
            get
            {
                return _dbSeries;
            }
            set
            {
                SetCategoryChangedValue(ref _dbSeries, value);
            }
        }

        /// <summary>
        /// The series is the category, so changing DbSeries regroups the lens.
        /// </summary>
        public override string Category
        {
            get
            {
                return this.DbSeries;
            }
        }

        [DataFieldPrimitive(Text = "Описание", Category = "1. Общие параметры", EditorType = typeof(MultilineEditor), MaxLength = 4096)]
        [PropertyOrder(103)]
        public string DbComment { get; set; }

        [PropertyOrder(104)]
        [DataFieldPrimitive(Name = "Description", Text = "Описание в спецификации", Category = "1. Общие параметры", MaxLength = 4096)]
        public string DbSpecDescription { get; set; }

        /// <summary>
        /// Tries the spec description, then the comment, then the name; null and "" both count as
        /// missing. For example, spec "" and comment "Wide" give "Wide".
        /// </summary>
        [SpecField(Text = "Description Or DbComment Or DbName [Empty]", Category = "1. Общие параметры")]
        public string DbSpecDescriptionOrDbDescriptionOrDbName
        {
            get
            {
                if (!String.IsNullOrEmpty(this.DbSpecDescription))
                    return this.DbSpecDescription;
                if (!String.IsNullOrEmpty(this.DbComment))
                    return this.DbComment;

                return this.DbName;
            }
        }

        [DataFieldPrimitive(Text = "Нормативный документ", Category = "1. Общие параметры"), PropertyOrder(106)]
        public string Standart
        {
            get
            {
                return _Standart;
            }
            set
            {
                this._Standart = value;
            }
        }

        [PropertyOrder(107)]
        [DataFieldPrimitive(Name = "Code", Text = "Код оборудования, изделия, материала", Category = "1. Общие параметры")]
        public string DbCode
        {
            get
            {
                return _dbCode;
            }
            set
            {
                this._dbCode = value;
            }
        }

        /// <summary>
        /// PropertyOrder 109 places the image after Manufacturer (108) in the grid even though it
        /// is declared first.
        /// </summary>
        [DataOldImageFieldName("DbImage")]
        [DataFieldParent(Text = "Изображение", Category = "1. Общие параметры", MainImage = true)]
        [PropertyOrder(109)]
        public virtual DbImages DbImageRef { get; set; }

        [PropertyOrder(108)]
        [DataFieldPrimitive(Text = "Производитель", Category = "1. Общие параметры")]
        public string Manufacturer { get; set; }

        [DataFieldPrimitive(Name = "FocalDistance", Text = "Фокусное расстояние", Category = "2. Технические данные")]
        [PropertyOrder(200)]
        public double FocalDistance { get; set; }

        [DataFieldPrimitive(Text = "Масса, кг", Category = "3. Механические данные")]
        [PropertyOrder(205)]
        public string Mass { get; set; }

        /// <summary>
        /// Returns null when no image record is referenced.
        /// </summary>
        ImageSource IPropertyGridImageProvider.PropertyGridImage
        {
            get
            {
                if (this.DbImageRef == null)
                    return null;
                return this.DbImageRef.Image;
                
            }
        }

        /// <summary>
        /// Always null; the picture comes only from PropertyGridImage.
        /// </summary>
        string IPropertyGridImageProvider.PropertyGridImagePath
        {
            get
            {
                return null;
            }
        }
        public event EventHandler PropertyGridImageChanged;

        /// <summary>
        /// Copies the event to a local first, so a handler removed between the check and the call
        /// cannot cause a null call.
        /// </summary>
        public void OnPropertyGridImageChanged(EventArgs e)
        {
            var handler = PropertyGridImageChanged;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Returns DbName, which is null until a name is assigned.
        /// </summary>
        public override string ToString()
        {
            return this.DbName;
        }
    }
}

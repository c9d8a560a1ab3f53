/*
 * Serves as the abstract base for device records: it holds naming, specification, manufacturer,
 * image, mass and size fields. It also supplies a property-grid image taken from the referenced
 * DbImages. Category is derived from DbCategory, which defaults to the series, so the series
 * groups devices unless a subclass overrides DbCategory. SystemTypeOld and its int view keep the
 * legacy system type that DbOpsAnnunciatorConverter reads, copies into a device type and then
 * resets to NO.
 */
using System;
using System.ComponentModel;
using System.Windows.Media;
using System.ComponentModel.Design;

using Galmeria.Data;
using Galmeria.Reflection;
using Galmeria.Studio.Forms;
using Galmeria.CAE;
using Galmeria.Studio.Reflection;
using Galmeria.Studio.Tree;

namespace Galmeria.OPS.DbObjects
{
    [ItemSerializable]
    public abstract class DbOpsDevice : DbContactTrainProvider, IPropertyGridImageProvider
    {
        private double _width;
        private double _depth;

        /// <summary>
        /// Starts at NO, the value the converter treats as already converted, so new devices are
        /// never picked up for migration.
        /// </summary>
        private OpsSystemType _systemType = OpsSystemType.NO;
        [PropertyOrder(100)]
        [DataFieldPrimitive(Name = "SystemType", Text = "Тип устройства", Description = "Тип подключаемых устройств", DefaultValue = OpsSystemType.NO, Visible = false)]
        public OpsSystemType SystemTypeOld
        {
            get
            {
                return _systemType;
            }
            set
            {
                _systemType = value;
            }
        }

        /// <summary>
        /// Int view of SystemTypeOld for storage. The cast is unchecked, so an unknown int becomes
        /// an undefined enum value.
        /// </summary>
        public int SystemTypeOldDbEnum
        {
            get
            {
                return (int)SystemTypeOld;
            }
            set
            {
                SystemTypeOld = (OpsSystemType)value;
            }
        }

        private string _dbName = "";
        [DataFieldPrimitive(Text = "Наименование (Тип)", Name = "Name", Category = CAE.DbCategories.CommonParameter, Main = true)]
        [PropertyOrder(100)]
        public override string DbName
        {
            get
            {
                return _dbName;
            }
            // Setting the name also sets Text, so the displayed text follows the name. Text set on
            // its own is overwritten by the next name change.
            set
            {
                _dbName = value;
                Text = value;
            }
        }

        private string _dbSeries = "";
        [DataFieldPrimitive(Text = "Серия", Name = "Series", Category = CAE.DbCategories.CommonParameter)]
        [PropertyOrder(101)]
        public string DbSeries
        {
            get
            {
                return _dbSeries;
            }
            // Category returns DbCategory, which by default returns this series, so a new series
            // also changes the category the device is grouped under.
            set
            {
                SetCategoryChangedValue(ref _dbSeries, value);
            }
        }

        [PropertyOrder(102)]
        [DataFieldPrimitive(Text = "Описание", Name = "Description", Category = CAE.DbCategories.CommonParameter, EditorType = typeof(Wpf.PropertyGrid.Editors.MultilineEditor), MaxLength = 4096)]
        public string DbDescription { get; set; }

        [DataFieldPrimitive(Text = "Описание в спецификации", Name = "SpecDescription", Category = CAE.DbCategories.CommonParameter)]
        [PropertyOrder(103)]
        public string DbSpecDescription { get; set; }

        /// <summary>
        /// Falls back to the name when the spec description is null or empty. For example,
        /// SpecDescription "Sensor X" returns "Sensor X", while "" returns DbName.
        /// </summary>
        [SpecField(Text = "DbSpecDescription/DbName [Empty]", Category = CAE.DbCategories.CommonParameter)]
        public string DbSpecDescriptionOrDbName
        {
            get
            {
                if (!string.IsNullOrEmpty(DbSpecDescription))
                    return DbSpecDescription;
                return DbName;
            }
        }

        [DataFieldPrimitive(Text = "Нормативный документ", Name = "DbDocument", Category = CAE.DbCategories.CommonParameter)]
        [PropertyOrder(104)]
        public string DbDocument { get; set; }

        [PropertyOrder(105)]
        [DataFieldPrimitive(Text = "Код оборудования, изделия, материала", Name = "Code", Category = CAE.DbCategories.CommonParameter)]
        public string DbCode { get; set; }


        [PropertyOrder(106)]
        [DataFieldPrimitive(Text = "Производитель", Name = "Manufacturer", Category = CAE.DbCategories.CommonParameter)]
        public string Manufacturer { get; set; }

        [PropertyOrder(107)]
        [DataOldImageFieldName("DbImage")]
        [DataFieldParent(Text = "Изображение", Category = CAE.DbCategories.CommonParameter)]
        public virtual DbImages DbImageRef { get; set; }

        [PropertyOrder(304)]
        [DataFieldPrimitive(Text = "Масса, кг", Name = "Mass", Category = "4. Механические данные")]
        public string Mass { get; set; }

        [DataFieldPrimitive(Text = "Высота, мм", Category = "5. Габариты")]
        [PropertyOrder(400)]
        public double DbHeight { get; set; }

        [DataFieldPrimitive(Text = "Ширина, мм", Category = "5. Габариты")]
        [PropertyOrder(401)]
        public double DbWidth { get { return _width; } set { _width = value; } }

        [DataFieldPrimitive(Text = "Глубина, мм", Category = "5. Габариты")]
        [PropertyOrder(402)]
        public double DbDepth { get { return _depth; } set { _depth = value; } }

        public override string Category
        {
            get
            {
                return DbCategory;
            }
        }

        /// <summary>
        /// Virtual so a subclass can group devices by something other than the series. Category
        /// always routes through this property.
        /// </summary>
        public virtual string DbCategory
        {
            get
            {
                return this.DbSeries;
            }
        }

        /// <summary>
        /// Returns null when no image record is referenced, so the grid shows no picture instead of
        /// failing on a null reference.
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
        /// Copies the event to a local first, so a handler removed after the null check cannot
        /// cause a null call.
        /// </summary>
        public void OnPropertyGridImageChanged(EventArgs e)
        {
            var handler = PropertyGridImageChanged;
            if (handler != null)
                handler(this, e);
        }
    }
}

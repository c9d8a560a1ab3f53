/*
 * Stores one control-cable or wire mark record: mark name, descriptions, normative document,
 * voltage, temperature limits, insulation and conductor material references, shell and armor
 * types, item code and database id. Nearly every property carries attributes that give its label,
 * category and display order for the editing grid, and the storage name where one is given.
 * Category is never stored: it is rebuilt on each read from the conductor material and insulation
 * material names, so only those two references change it. Those two setters route through
 * SetCategoryChangedValue, while the other setters write their fields directly. The type is marked
 * Obsolete and declared with Visible = false.
 */
using Galmeria.Data;
using Galmeria.Reflection;
using System;
using Galmeria.Utils;
using Galmeria.Wpf.PropertyGrid.Editors;
using System.ComponentModel;
using Galmeria.Studio.Tree;
using Galmeria.Acad;
using Galmeria.Electrica.Reports.ShellReport;
using Galmeria.ModuleBase;
using Galmeria.Studio;

namespace Galmeria.Electrica
{
    [Obsolete]
    [DataType(Text = "Марки контрольных кабелей и проводов", Name = "ElControlWireMark",
        Category = "Кабельно-проводниковая продукция", Visible = false)]
    class ElControlWireMark : Studio.CategoryUtilsProviderBase, IDbIdProvider, ICategoryProvider, INotSpecExtraEquipment
    {
        /// <summary>
        /// The string fields start empty rather than null. Voltage starts at 380, and both
        /// temperature limits start at 0.
        /// </summary>
        private string _markName = "";
        private string _comment = "";
        private string _specComment = "";
        private string _dbDocument = "";
        private double _voltage = 380;
        private double _higherPermTemp;
        private double _lowerPermTemp;


        private ElWireIsolationMaterial _isolationMaterial;
        
        
        private ElWireConductMaterial _material;
        private ElWireShellFireEnum _wireShellFire;
        /// <summary>
        /// New marks default to ARMOR, which matches the DefaultValue in the WireArmor attribute.
        /// </summary>
        private ElWireArmorEnum _wireArmor = ElWireArmorEnum.ARMOR;

        private string _code;
        /// <summary>
        /// The explicit interface member forwards reads and writes to Category. Because the
        /// Category setter discards its value, assigning through the interface also has no effect.
        /// </summary>
        string ICategoryProvider.Category
        {
            get
            {
                return Category;
            }
            set
            {
                Category = value;
            }
        }

        /// <summary>
        /// Hands the field reference, the new value and this instance to CategoryUtils. It is used
        /// for the two properties whose values make up the Category text.
        /// </summary>
        protected void SetCategoryChangedValue<T>(ref T valRef, T newValue)
        {
            CategoryUtils.SetCategoryChangedValue(ref valRef, newValue, this);
        }


        /// <summary>
        /// Builds "conductor\insulation" text. For example, conductor material name "Cu" with
        /// insulation name "PVC" gives "Cu\PVC". With both references null it gives "Не указан\Не
        /// указан".
        /// </summary>
        public override string Category
        {
            get
            {
                string result = "";
                if (Material != null)
                    result = Material.CondMatName;
                else
                    result = "Не указан";

                // The separator is added only after a non-empty first part. If the conductor
                // material exists but its CondMatName is empty, the result is just the insulation
                // name with no backslash.
                if (!String.IsNullOrEmpty(result))
                    result += "\\";

                if (IsolationMaterial != null)
                    result += IsolationMaterial.MaterialName;
                else
                    result += "Не указан";

                return result;
            }
            // Assignments are ignored, because the value is always derived from the material
            // references.
            set
            {
            }
        }

        [PropertyOrder(99)]
        [DataFieldPrimitive(Text = "Имя марки", Main = true, Category = "1. Общие параметры", ReadOnly = true)]
        public string MarkNameMain
        {
            get
            {
                return MarkName;
            }
            set
            {
            }
        }

        [DataFieldPrimitive(Text = "Марка", Name = "markName", Category = "1. Общие параметры")]
        [PropertyOrder(100)]
        public string MarkName
        {
            get { return _markName; }
            set { _markName = value; }
        }

        [DataFieldPrimitive(Text = "Описание", Name = "сomment", Category = "1. Общие параметры", EditorType = typeof(MultilineEditor), MaxLength = 4096)]
        [PropertyOrder(101)]
        public string Сomment
        {
            get { return _comment; }
            set { _comment = value; }
        }

        [PropertyOrder(101)]
        [DataFieldPrimitive(Text = "Описание в спец.", Name = "SpecСomment", Category = "1. Общие параметры", MaxLength = 4096)]
        public string SpecСomment
        {
            get { return _specComment; }
            set { _specComment = value; }
        }

        [PropertyOrder(102)]
        [DataFieldPrimitive(Text = "Нормативный документ", Name = "DbDocument", Category = "2. Технические данные")]
        public string DbDocument
        {
            get { return _dbDocument; }
            set { _dbDocument = value; }
        }

        [DataFieldPrimitive(Text = "Номинальное напряжение, кВ", Name = "voltage", Category = "2. Технические данные")]
        [PropertyOrder(200)]
        public double Voltage
        {
            get { return _voltage; }
            set { _voltage = value; }
        }

        [DataFieldPrimitive(Text = "Высшая допуст. темп. окружающей среды, °С", Description = "Высшая допустимая температура окружающей среды, °С", Name = "higherPermTemp", Category = "2. Технические данные")]
        [PropertyOrder(202)]
        public double HigherPermTemp
        {
            get { return _higherPermTemp; }
            set { _higherPermTemp = value; }

        }

        [DataFieldPrimitive(Text = "Низшая допуст. темп. окружающей среды, °С", Description = "Низшая допустимая температура окружающей среды, °С", Name = "lowerPermTemp", Category = "2. Технические данные")]
        [PropertyOrder(203)]
        public double LowerPermTemp
        {
            get { return _lowerPermTemp; }
            set { _lowerPermTemp = value; }
        }

        [PropertyOrder(300)]
        [DataFieldParent(Text = "Материал изоляции", Name = "isolationMaterialId", Category = "3. Механические данные")]
        public virtual ElWireIsolationMaterial IsolationMaterial
        {
            get { return _isolationMaterial; }
            set { SetCategoryChangedValue(ref _isolationMaterial, value); }
        }

        [PropertyOrder(301)]
        [DataFieldParent(Text = "Материал жил", Category = "3. Механические данные", Name = "materialId")]
        public virtual ElWireConductMaterial Material
        {
            get { return _material; }
            set { SetCategoryChangedValue(ref _material, value); }
        }
        
        /// <summary>
        /// The field has no initializer, so a new instance holds the enum value 0 until this
        /// property is assigned.
        /// </summary>
        [DataFieldPrimitive(Text = "Тип оболочки", Category = "3. Механические данные", Name = "WireShellFire", DefaultValue = ElWireShellFireEnum.FIRE_SAFE_BUNCH)]
        [PropertyOrder(302)]
        public ElWireShellFireEnum WireShellFire
        {
            get { return _wireShellFire; }
            set { _wireShellFire = value; }
        }
        /// <summary>
        /// An integer view of WireShellFire for storage. The setter casts without checking, so any
        /// int is accepted and stored as an enum value, even one with no named member.
        /// </summary>
        public int WireShellFireDbEnum
        {
            get { return (int)WireShellFire; }
            set { WireShellFire = (ElWireShellFireEnum)value; }
        }

        

        
        [PropertyOrder(305)]
        [DataFieldPrimitive(Text = "Защита", Name = "WireArmor", Category = "3. Механические данные", DefaultValue = ElWireArmorEnum.ARMOR)]
        public ElWireArmorEnum WireArmor
        {
            get { return _wireArmor; }
            set { _wireArmor = value; }
        }
        /// <summary>
        /// Integer counterpart of WireArmor, with the same unchecked cast in both directions.
        /// </summary>
        public int WireArmorDbEnum
        {
            get { return (int)WireArmor; }
            set { WireArmor = (ElWireArmorEnum)value; }
        }

        [DataFieldPrimitive(Text = "Код оборудования, изделия, материала", Category = "3. Механические данные")]
        [PropertyOrder(306)]
        public string Code
        {
            get { return _code; }
            set { _code = value; }
        }

        /// <summary>
        /// Shows the mark by name, through MarkNameMain, which returns MarkName.
        /// </summary>
        public override string ToString()
        {
            return MarkNameMain;
        }

        #region IDbIdProvider Members
        /// <summary>
        /// Backing store for IDbIdProvider.DbId. It stays 0 until assigned.
        /// </summary>
        int _dbId;
        public int DbId
        {
            get { return _dbId; }
            set { _dbId = value; }
        }

        #endregion

    }
}

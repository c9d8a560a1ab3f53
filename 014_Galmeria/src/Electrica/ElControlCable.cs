/*
 * Holds one row of a catalogue of control cables as a DbObject: plain backing fields for name,
 * codes, conductor count and section, diameter, mass and packaging, plus a reference to an
 * ElControlWireMark. Several read-only views are derived from the mark and the conductor data: a
 * category string, the IDbCable mark, section and conductor texts, and a generated specification
 * description. The type is marked Obsolete and hidden, and its DbConverter attribute names
 * OldControlWireTableConverter as the converter for its table.
 */
namespace Galmeria.Electrica
{
    using Galmeria.Acad;
    using Galmeria.CAE;
    using Galmeria.Data;
    using Galmeria.Data.UI;
    using Galmeria.Reflection;
    using Galmeria.SCS;
    using Galmeria.Studio.Forms;
    using Galmeria.Studio.Tree;
    using Galmeria.Wpf.PropertyGrid.Editors;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing.Design;

    [DataTypeAttribute(Text="Кабели и провода контрольные", Name="ElControlCabel", Category="Кабельно-проводниковая продукция", Visible=false), DbConverter(typeof(OldControlWireTableConverter)), Obsolete]
    internal class ElControlCable : DbObject, ICategoryProvider, INotifyPropertyChanged, IDbCable, IDbSpecificationObject, IDbIdProvider
    {
        private double _cableDiameter;
        private int _cordCount;
        private double _cordSection;
        private double _countPerBox = 1.0;
        /// <summary>
        /// Static, so one empty reference is shared by every ElControlCable; each call to
        /// SetEmptyObject on any instance replaces it for all of them.
        /// </summary>
        private static IDbObject _dbEmptyRef;
        private string _dbName = "";
        private string _dbDescription = "";
        private bool _isSpec = true;
        private double _isolationThickness;
        private string _manufacturer;
        private double _minBendRadius = 1;
        private string _dbCode;
        private string _mass;
        private double _specCount;
        private ElWireThreadType _threadType;
        private ElControlWireMark _wireMark;

        /// <summary>
        /// Declared new to hide the base member, so code typed as ElControlCable reads this static
        /// field while code typed as the base class reads the base member.
        /// </summary>
        public new static IDbObject EmptyObjRef =>
            _dbEmptyRef;

        public override void SetEmptyObject(IDbObject emptyObject)
        {
            _dbEmptyRef = emptyObject;
        }

        public override string ToString() =>
            DbName;

        // Properties
        string ICategoryProvider.Category
        {
            // Three outcomes: no mark gives "-", a mark with an empty name gives an empty string,
            // otherwise the mark name, a backslash and the text NumberToString produces for
            // CordCount. For mark "X" with 4 cores that is "X\" followed by the text for 4.
            get
            {
                if (WireMark == null)
                {
                    return "-";
                }
                if (string.IsNullOrEmpty(WireMark.MarkName))
                {
                    return "";
                }
                return (WireMark.MarkName + @"\" + NumberToString.GetStringOfNumber(CordCount));
            }
            set
            {
            }
        }

        string IDbCable.DbMarkName
        {
            get
            {
                if (WireMark != null)
                {
                    return WireMark.MarkName;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Formatted with the current culture, so a section of 1.5 reads "1,5" where the decimal
        /// separator is a comma.
        /// </summary>
        string IDbCable.DbSectionArea =>
            CordSection.ToString();

        string IDbCable.DbConductsDesignation =>
            ThreadLabel;

        /// <summary>
        /// Returns a fresh empty list on each read, so the cable contributes no child rows, and
        /// anything a caller adds to it is not kept.
        /// </summary>
        List<IDbSpecificationObject> IDbSpecificationObject.ChildReportObjects =>
            new List<IDbSpecificationObject>();

        /// <summary>
        /// Redeclared only to forward to base.DbId, so the editor, converter and button attributes
        /// can be attached to it.
        /// </summary>
        [Reflection.Property(ReadOnly=false, Text="Привязка к БД", Category="Параметры БД"), TypeConverter(typeof(DbIdConverter)), UgoProperty, PropPageButton(HandlerType=typeof(DbIdEditorButtonHandler), Text="Привязка к БД", Icon=Galmeria.Data.Images.dbs), RefreshProperties(RefreshProperties.All), Editor(typeof(DbIdEditor<DbIdEditorButtonHandler>), typeof(UITypeEditor))]
        public int DbId
        {
            get => 
                base.DbId;
            set => 
                base.DbId = value;
        }

        /// <summary>
        /// A ratio of bend radius to cable diameter, not a length; it starts at 1 for new objects.
        /// </summary>
        [DataFieldPrimitiveAttribute(Text="Крат. мин. радиуса изгиба к диаметру кабеля (R/D), о.е.", Description="Кратность минимального радиуса изгиба к диаметру кабеля (R/D), о.е.", Category="3. Механические данные", Name="minBendRadius"), PropertyOrder(0x12e)]
        public double MinBendRadius
        {
            get => 
                this._minBendRadius;
            set => 
                this._minBendRadius = value;
        }

        [PropertyOrder(100), DataFieldPrimitive(Text="Наименование (Тип)", Name="Name", Main=true, Category="1. Общие параметры")]
        public override string DbName
        {
            get => 
                this._dbName;
            set => 
                this._dbName = value;
        }

        [DataFieldPrimitiveAttribute(Text="Описание в спецификаци", ReadOnly=true, MaxLength=0x1000, Name="AutoDbSpecDescription", Category="1. Общие параметры"), PropertyOrder(0x67)]
        public string AutoDbSpecDescription
        {
            get
            {
                // Built on every read from WireMark, ThreadType and ThreadLabel; nothing is
                // stored.
                string str = "";
                if (this.WireMark != null)
                {
                    str = this.WireMark.SpecСomment;
                }
                // When there is no mark, or its specification comment is null or empty, the fixed
                // default lead text is used instead.
                if (string.IsNullOrEmpty(str))
                {
                    str = "Кабель контрольный";
                }
                str = str + ", c ";
                // Only SINGLE_THREAD and MULTY_THREAD add a core-structure phrase; any other value
                // adds nothing, and the text runs straight from ", c " into the label.
                switch (this.ThreadType)
                {
                    case ElWireThreadType.SINGLE_THREAD:
                        str = str + "однопроволочными жилами сечением ";
                        break;

                    case ElWireThreadType.MULTY_THREAD:
                        str = str + "многопроволочными жилами сечением ";
                        break;
                }
                // A null ThreadLabel concatenates as empty. Example: a mark whose spec comment is
                // "K", with MULTY_THREAD and label "4x1.5", gives "K, c " followed by the
                // multi-wire phrase and "4x1.5".
                return (str + this.ThreadLabel);
            }
            // The setter discards the value, so the getter always recomputes the text.
            set
            {
            }
        }

        [PropertyOrder(0x66), DataFieldPrimitiveAttribute(MaxLength=0x1000, Text="Описание", EditorType=typeof(MultilineEditor), Name="Description", Category="1. Общие параметры")]
        public string DbDescription
        {
            get => 
                this._dbDescription;
            set => 
                this._dbDescription = value;
        }

        public string DbSpecDescription
        {
            // Both accessors go straight to AutoDbSpecDescription, so reads return the generated
            // text and assignments end in that property's empty setter.
            get => 
                this.AutoDbSpecDescription;
            set => 
                this.AutoDbSpecDescription = value;
        }

        [SpecField(Text="DbSpecDescription/AutoDbSpecDescription/DbName [Empty]")]
        public string DbSpecDescriptionOrDbName
        {
            get
            {
                if (!string.IsNullOrEmpty(this.DbSpecDescription))
                {
                    return this.DbSpecDescription;
                }
                if ((this.WireMark != null) && !string.IsNullOrEmpty(this.ThreadLabel))
                {
                    return this.AutoDbSpecDescription;
                }
                return this.DbName;
            }
        }

        [DataFieldPrimitiveAttribute(Text="Производитель", Name="Manufacturer", Category="1. Общие параметры"), PropertyOrder(0x6a)]
        public string Manufacturer
        {
            get => 
                this._manufacturer;
            set => 
                this._manufacturer = value;
        }

        [DataFieldPrimitiveAttribute(Text="Код оборудования, изделия, материала", Name="Code", Category="1. Общие параметры"), PropertyOrder(0x69)]
        public string DbCode
        {
            get => 
                this._dbCode;
            set => 
                this._dbCode = value;
        }

        [PropertyOrder(0xc8), DataFieldPrimitiveAttribute(Text="Количество жил", Name="CordCount", Category="2. Технические данные")]
        public int CordCount
        {
            get => 
                this._cordCount;
            // Goes through the base helper rather than a plain assignment, as WireMark does; these
            // two are the inputs of the Category text.
            set => 
                base.SetCategoryChangedValue<int>(ref this._cordCount, value);
        }

        [PropertyOrder(0xc9), DataFieldPrimitiveAttribute(Text="Сечение жил", Name="CordSection", Category="2. Технические данные")]
        public double CordSection
        {
            get => 
                this._cordSection;
            set => 
                this._cordSection = value;
        }

        /// <summary>
        /// Auto-property, so it starts null; AutoDbSpecDescription and
        /// IDbCable.DbConductsDesignation read it directly.
        /// </summary>
        [PropertyOrder(0xca), DataFieldPrimitiveAttribute(Text="Обозначение проводников", Name="ThreadLabel", Category="2. Технические данные")]
        public string ThreadLabel { get; set; }

        /// <summary>
        /// The initial 1.0 in _countPerBox matches the attribute's DefaultValue of 1d.
        /// </summary>
        [DataFieldPrimitiveAttribute(Text="Кол-во в бухте, м", DefaultValue=1d, Category="3. Механические данные"), PropertyOrder(0x131)]
        public double CountPerBox
        {
            get => 
                this._countPerBox;
            set => 
                this._countPerBox = value;
        }

        [DataFieldPrimitiveAttribute(Text="Диаметр кабеля, мм", Name="CableDiameter", Category="3. Механические данные"), PropertyOrder(0x12d)]
        public double Diameter
        {
            get => 
                this._cableDiameter;
            set => 
                this._cableDiameter = value;
        }

        /// <summary>
        /// Unlike its neighbours it carries only a PropertyOrder attribute, with no
        /// DataFieldPrimitive field name.
        /// </summary>
        [PropertyOrder(0x12f)]
        public double IsolationThickness
        {
            get => 
                this._isolationThickness;
            set => 
                this._isolationThickness = value;
        }

        [DataFieldPrimitiveAttribute(Text="Структура жилы", DefaultValue=ElWireThreadType.SINGLE_THREAD, Category="3. Механические данные"), PropertyOrder(300)]
        public ElWireThreadType ThreadType
        {
            get => 
                this._threadType;
            set => 
                this._threadType = value;
        }

        /// <summary>
        /// Exposes ThreadType as its underlying int. The setter casts without a range check, so any
        /// int is accepted, and a value outside the enum members gets no structure phrase in
        /// AutoDbSpecDescription.
        /// </summary>
        public int ThreadTypeDbEnum
        {
            get => 
                ((int) this.ThreadType);
            set => 
                this.ThreadType = (ElWireThreadType) value;
        }

        [PropertyOrder(0x130), DataFieldPrimitiveAttribute(Text="Погонная масса, кг/км", Name="Mass", Category="3. Механические данные")]
        public string Mass
        {
            get => 
                this._mass;
            set => 
                this._mass = value;
        }

        [DataFieldParentAttribute(Text="Марка", Category="1. Общие параметры", Name="wireMark"), PropertyOrder(0x65)]
        public virtual ElControlWireMark WireMark
        {
            get => 
                this._wireMark;
            // Null is allowed: Category then returns "-", DbMarkName returns an empty string and
            // AutoDbSpecDescription falls back to the default lead text.
            set => 
                base.SetCategoryChangedValue<ElControlWireMark>(ref this._wireMark, value);
        }

        [SpecField(Text="Длина, м")]
        public double SpecCount
        {
            get => 
                this._specCount;
            set => 
                this._specCount = value;
        }

        public bool IsSpec
        {
            get => 
                this._isSpec;
            set => 
                this._isSpec = value;
        }
    }
}

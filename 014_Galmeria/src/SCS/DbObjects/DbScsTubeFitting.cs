/*
 * Catalog entry for tube connecting elements. Its fitting type decides which diameter fields the
 * property grid shows (DynamicPropertyFilter) and which subfolder is appended to the series in
 * Category. One static empty-object reference is shared by all instances: SetEmptyObject writes it
 * and EmptyObjRef reads it. FittingTypeDbEnum gives an integer view of the type for storage.
 */
using System;
using Galmeria.CAE;
using Galmeria.Acad;
using Galmeria.Data;
using Galmeria.Reflection;
using Galmeria.Studio;
using Galmeria.Utils;
using Galmeria.Wpf.PropertyGrid.Editors;

namespace Galmeria.SCS.DbObjects
{
    /// <summary>
    ///  Соединительные элементы.
    /// </summary>
    [DataType(Name = "ScsTubeFitting", Text = "Соединительные элементы", Category = @"Кабеленесущие системы\Трубы")]
    public class DbScsTubeFitting : DbAcadDbData
    {
        #region Fields

        /// <summary>
        /// ANGLE matches the DefaultValue declared on FittingType.
        /// </summary>
        private ScsTubeFittingTypeEnum _fittingType = ScsTubeFittingTypeEnum.ANGLE;

        private string _dbOtherName = "";
        /// <summary>
        /// Mass is held as text, as the abstract base declares it.
        /// </summary>
        private string _mass = String.Empty;

        /// <summary>
        /// Diameters, in millimetres per their display texts. A diameter hidden for the current
        /// fitting type keeps its stored value.
        /// </summary>
        private double _diameter;
        private double _diameterMainBranch;
        private double _diameterOutBranch;
        private double _diameter1Branch;
        private double _diameter2Branch;
        /// <summary>
        /// Static, so a call to SetEmptyObject on any instance replaces the reference for all of
        /// them. It is null until the first call.
        /// </summary>
        private static IDbObject _dbEmptyRef;

        #endregion Fields

        #region Type Methods

        /// <summary>
        /// Тип объекта.
        /// </summary>
        public override Type ObjectType()
        {
            // The type of object this catalog entry describes.
            return typeof (ScsTubeFitting);
        }

        public override void SetEmptyObject(IDbObject emptyObject)
        {
            _dbEmptyRef = emptyObject;
        }

        #endregion Type Methods

        #region Default

        public static IDbObject EmptyObjRef
        {
            get { return _dbEmptyRef; }
        }

        public override string ToString()
        {
            // Shows DbName, which is "" until a name is set.
            return DbName;
        }

        public DbScsTubeFitting()
        {
        }

        #endregion Default

        #region Properties

        /// <summary>
        /// Тип фитинга. Значение поля для usedb.
        /// </summary>
        [PropertyOrder(202)]
        [DataFieldPrimitive(Text = "Тип элемента:", Category = "2. Технические данные", DefaultValue = ScsTubeFittingTypeEnum.ANGLE)]
        public ScsTubeFittingTypeEnum FittingType
        {
            get { return _fittingType; }
            // Set through the category helper because a type change alters the subfolder that
            // Category appends.
            set { SetCategoryChangedValue(ref _fittingType, value); }
        }

        public int FittingTypeDbEnum
        {
            get
            {
                return (int)FittingType;
            }
            set
            {
                // The cast accepts any integer without validation. A value with no case in the
                // Category switch adds nothing after the backslash, so series "S" yields "S\".
                FittingType = (ScsTubeFittingTypeEnum)value;
            }
        }

        /// <summary>
        /// При типе фитинга = 4. Текст наименования.
        /// </summary>
        [PropertyOrder(203)]
        [DynamicPropertyFilter("FittingType", "4")]
        [DataFieldPrimitive(Text = "Тип элемента:", Category = "2. Технические данные")]
        public string DbOtherName
        {
            get { return _dbOtherName; }
            set { SetCategoryChangedValue(ref _dbOtherName, value); }
        }

        /// <summary>
        /// Масса.
        /// </summary>
        [PropertyOrder(204)]
        [DataFieldPrimitive(Text = "Масса", Category = "2. Технические данные")]
        public override string Mass
        {
            get { return _mass; }
            set { _mass = value; }
        }

        #region Габариты
        /// <summary>
        /// При типе фитинга = 1. Диаметр.
        /// </summary>
        [PropertyOrder(202)]
        [DynamicPropertyFilter("FittingType", "1")]
        [DataFieldPrimitive(Text = "Диаметр, мм", Category = "3. Габариты")]
        public double Diameter
        {
            // Shown only when the filter matches FittingType against "1"; the branch diameters
            // below use "2" and "3".
            get { return _diameter; }
            set { _diameter = value; }
        }

        [PropertyOrder(202)]
        [DynamicPropertyFilter("FittingType", "2")]
        [DataFieldPrimitive(Text = "Диаметр основной ветки, мм", Category = "3. Габариты")]
        public double DiameterMainBranch
        {
            get { return _diameterMainBranch; }
            set { _diameterMainBranch = value; }
        }

        /// <summary>
        /// При типе фитинга = 2. Диаметр отходящей ветки.
        /// </summary>
        [PropertyOrder(203)]
        [DynamicPropertyFilter("FittingType", "2")]
        [DataFieldPrimitive(Text = "Диаметр отходящей ветки, мм", Category = "3. Габариты")]
        public double DiameterOutBranch
        {
            get { return _diameterOutBranch; }
            set { _diameterOutBranch = value; }
        }

        /// <summary>
        /// При типе фитинга = 3. Диаметр первой ветки.
        /// </summary>
        [PropertyOrder(202)]
        [DynamicPropertyFilter("FittingType", "3")]
        [DataFieldPrimitive(Text = "Диаметр первой ветки, мм", Category = "3. Габариты")]
        public double Diameter1Branch
        {
            get { return _diameter1Branch; }
            set { _diameter1Branch = value; }
        }

        /// <summary>
        /// При типе фитинга = 3. Диаметр второй ветки.
        /// </summary>
        [PropertyOrder(203)]
        [DynamicPropertyFilter("FittingType", "3")]
        [DataFieldPrimitive(Text = "Диаметр второй ветки, мм", Category = "3. Габариты")]
        public double Diameter2Branch
        {
            get { return _diameter2Branch; }
            set { _diameter2Branch = value; }
        }

        #endregion Габариты
        #endregion Properties

        #region IInstrumentItem member

        /// <summary>
        /// Категория объекта - используется для формирования путей с категориями.
        /// </summary>
        public override string Category
        {
            get
            {
                // The backslash is added before the switch. Example: series "S" with TRIPLE gives
                // "S\Т-переход"; with an empty series it gives "\Т-переход".
                string category = base.Category + "\\";

                switch (FittingType)
                {
                    case ScsTubeFittingTypeEnum.ANGLE:
                        category += "Угол";
                        break;
                    case ScsTubeFittingTypeEnum.TRIPLE:
                        category += "Т-переход";
                        break;
                    case ScsTubeFittingTypeEnum.CROSS:
                        category += "X-переход";
                        break;
                    case ScsTubeFittingTypeEnum.OTHER:
                        // For OTHER, an empty or null DbOtherName falls back to a fixed label;
                        // otherwise the user's own text becomes the subfolder.
                        if (String.IsNullOrEmpty(DbOtherName))
                            category += "Пользов. тип";
                        else
                            category += DbOtherName;
                        break;
                }
                return category;
            }
        }

        #endregion IInstrumentItem member
    }
}

/*
 * Describes a room prototype record: a set of environment, lighting and reflection settings edited
 * as properties. Each property carries display text, a numbered group, a display order and a
 * ColumnInfo name. Most properties simply wrap a field. PrototypeName also sets the base item's
 * Text, and the hidden IsMixtureEnv, derived from the explosion category, is the value that the
 * dynamic filters on the two mixture properties test. The three illumination values each have a
 * companion list parsed from the shared EnvLumScale string, and the fields declared at the end
 * give a new record its starting values.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Galmeria.Acad;
using Galmeria.Data;
using Galmeria.Reflection;
using Galmeria.Studio;
using Galmeria.Studio.Tree;
using Galmeria.Studio.Utils;
using Galmeria.CAE;
using Galmeria.ObjectLib.WireCommon;
using Galmeria.SCS;
using Galmeria.Design;

namespace Galmeria.Electrica
{
    /// <summary>
    /// Derives from ItemComposite and overrides Category and Image; no constructor is declared, so
    /// a new record's state comes only from the field initializers.
    /// </summary>
    public class ElRoomPrototypeRecord : ItemComposite
    {
        /// <summary>
        /// _prototypeName and the five enum fields below have no initializer, so a new record
        /// starts with a null name and the zero value of each enum type.
        /// </summary>
        private string _prototypeName;
        private EnvRoomCategoryEnum _envRoomCategory;
        private EnvExplosionMixtureCategoryEnum _envExplosionMixtureCategory;
        private EnvExplosionMixtureGroupEnum _envExplosionMixtureGroup;
        private EnvSurroundingEnum _envSurrounding;
        private EnvLightingTypeEnum _envLightingType;

        [PropertyAttribute(Text = "Имя прототипа", Category = "1. Основные характеристики")]
        [ColumnInfo(Name = "PrototypeName")]
        public string PrototypeName
        {
            get
            {
                return _prototypeName;
            }
            set
            {
                // Both assignments run on every set, so Text equals the name after each assignment
                // made through this property; writing the field directly would skip the Text
                // update.
                _prototypeName = value;
                base.Text = value;
            }
        }

        /// <summary>
        /// Forwards both get and set to base.Category unchanged; overriding it lets this record
        /// attach its own caption, group and column name to the inherited value.
        /// </summary>
        [PropertyAttribute(Text = "Каталог", Category = "1. Основные характеристики")]
        [ColumnInfo(Name = "Category")]
        public override string Category
        {
            get
            {
                return base.Category;
            }
            set
            {
                base.Category = value;
            }
        }

        [PropertyAttribute(Text = "Категория помещения по НПБ 105-03", Category = "2. Характеристики среды")]
        [PropertyOrder(200)]
        [ColumnInfo(Name = "EnvRoomCategory")]
        public EnvRoomCategoryEnum EnvRoomCategory
        {
            get
            {
                return _envRoomCategory;
            }
            set
            {
                _envRoomCategory = value;
            }
        }

        /// <summary>
        /// Starts at Not_explosion from _envExplCategory, so IsMixtureEnv is false on a new record
        /// until this value is changed.
        /// </summary>
        [PropertyAttribute(Text = "Категория взрывоопасной зоны по ПУЭ 7", Category = "2. Характеристики среды")]
        [PropertyOrder(201)]
        [ColumnInfo(Name = "EnvExplCategory")]
        public EnvExplCategoryEnum EnvExplCategory
        {
            get
            {
                return _envExplCategory;
            }
            set
            {
                _envExplCategory = value;
            }
        }

        /// <summary>
        /// Starts at Not_fire from its field initializer.
        /// </summary>
        [PropertyAttribute(Text = "Категория пожароопасной зоны по ПУЭ 7", Category = "2. Характеристики среды")]
        [PropertyOrder(202)]
        [ColumnInfo(Name = "EnvFireCategory")]
        public EnvFireCategoryEnum EnvFireCategory
        {
            get
            {
                return _envFireCategory;
            }
            set
            {
                _envFireCategory = value;
            }
        }

        /// <summary>
        /// Has no setter and no backing field, so it is always derived. It is true for every
        /// explosion category except Not_explosion, and the filters on the mixture properties
        /// compare it with the text "True". Example: setting EnvExplCategory to any other value
        /// makes it true; setting Not_explosion back makes it false.
        /// </summary>
        [PropertyAttribute(Text = "IsMixtureEnv", Visible = false)]
        public bool IsMixtureEnv
        {
            get
            {
                return (EnvExplCategory != EnvExplCategoryEnum.Not_explosion);
            }
        }

        /// <summary>
        /// This property and EnvExplosionMixtureGroup are both filtered on IsMixtureEnv being
        /// "True", so both depend on the explosion category; the stored field value is kept
        /// whatever the filter does.
        /// </summary>
        [PropertyAttribute(Text = "Категория взрывоопасной смеси", Category = "2. Характеристики среды")]
        [DynamicPropertyFilter("IsMixtureEnv", "True")]
        [PropertyOrder(203)]
        [ColumnInfo(Name = "EnvExplosionMixtureCategory")]
        public EnvExplosionMixtureCategoryEnum EnvExplosionMixtureCategory
        {
            get
            {
                return _envExplosionMixtureCategory;
            }
            set
            {
                _envExplosionMixtureCategory = value;
            }
        }

        [PropertyAttribute(Text = "Группа взрывоопасной смеси", Category = "2. Характеристики среды")]
        [DynamicPropertyFilter("IsMixtureEnv", "True")]
        [PropertyOrder(204)]
        [ColumnInfo(Name = "EnvExplosionMixtureGroup")]
        public EnvExplosionMixtureGroupEnum EnvExplosionMixtureGroup
        {
            get
            {
                return _envExplosionMixtureGroup;
            }
            set
            {
                _envExplosionMixtureGroup = value;
            }
        }

        [PropertyAttribute(Text = "Среда", Category = "2. Характеристики среды")]
        [PropertyOrder(205)]
        [ColumnInfo(Name = "EnvSurrounding")]
        public EnvSurroundingEnum EnvSurrounding
        {
            get
            {
                return _envSurrounding;
            }
            set
            {
                _envSurrounding = value;
            }
        }

        /// <summary>
        /// Starts at 20 from _envTemperature.
        /// </summary>
        [PropertyAttribute(Text = "Температура, °С", Category = "2. Характеристики среды")]
        [PropertyOrder(206)]
        [ColumnInfo(Name = "EnvTemperature")]
        public double EnvTemperature
        {
            get
            {
                return _envTemperature;
            }
            set
            {
                _envTemperature = value;
            }
        }

        /// <summary>
        /// Starts at Look_VIIId from its field initializer.
        /// </summary>
        [PropertyAttribute(Text = "Разряд зрительных работ", Category = "3. Светотехнические характеристики")]
        [PropertyOrder(300)]
        [ColumnInfo(Name = "EnvLightLookCategory")]
        public EnvLightLookCategoryEnum EnvLightLookCategory
        {
            get
            {
                return _envLightLookCategory;
            }
            set
            {
                _envLightLookCategory = value;
            }
        }

        /// <summary>
        /// Uses ValueListConverter&lt;double&gt; as its type converter; the starting value 100 is
        /// one of the entries in the EnvLumScale string that EnvLumLnValues parses.
        /// </summary>
        [PropertyAttribute(Text = "Нормируемая освещенность для ЛН", Category = "3. Светотехнические характеристики")]
        [PropertyOrder(301)]
        [ColumnInfo(Name = "EnvLumLn")]
        [TypeConverter(typeof(ValueListConverter<double>))]
        public double EnvLumLn
        {
            get
            {
                return _envLumLn;
            }
            set
            {
                _envLumLn = value;
            }
        }

        /// <summary>
        /// Each read calls the parser on EnvLumScale.LumScaleString again; EnvLumLlValues and
        /// EnvLumSdValues read the same string, so all three illumination values share one scale.
        /// </summary>
        public List<double> EnvLumLnValues
        {
            get
            {
                return StringToDoubleParser.ConvertStringToDoubleList(EnvLumScale.LumScaleString);
            }
        }

        [PropertyAttribute(Text = "Нормируемая освещенность для РЛ", Category = "3. Светотехнические характеристики")]
        [PropertyOrder(302)]
        [ColumnInfo(Name = "EnvLumLl")]
        [TypeConverter(typeof(ValueListConverter<double>))]
        public double EnvLumLl
        {
            get
            {
                return _envLumLl;
            }
            set
            {
                _envLumLl = value;
            }
        }

        public List<double> EnvLumLlValues
        {
            get
            {
                return StringToDoubleParser.ConvertStringToDoubleList(EnvLumScale.LumScaleString);
            }
        }


        /// <summary>
        /// This uses the same display order as EnvLumLl.
        /// </summary>
        [PropertyAttribute(Text = "Нормируемая освещенность для СД", Category = "3. Светотехнические характеристики")]
        [PropertyOrder(302)]
        [ColumnInfo(Name = "EnvLumSd")]
        [TypeConverter(typeof(ValueListConverter<double>))]
            public double EnvLumSd
        {
            get
            {
                return _envLumSd;
            }
            set
            {
                _envLumSd = value;
            }
        }

        public List<double> EnvLumSdValues
        {
            get
            {
                return StringToDoubleParser.ConvertStringToDoubleList(EnvLumScale.LumScaleString);
            }
        }

        [PropertyAttribute(Text = "Рекомендуемый тип источника света", Category = "3. Светотехнические характеристики")]
        [PropertyOrder(303)]
        [ColumnInfo(Name = "EnvLightingType")]
        public EnvLightingTypeEnum EnvLightingType
        {
            get
            {
                return _envLightingType;
            }
            set
            {
                _envLightingType = value;
            }
        }

        /// <summary>
        /// Given in metres, per the caption; starts at 0.8.
        /// </summary>
        [PropertyAttribute(Text = "Высота рабочей поверхности, м", Category = "3. Светотехнические характеристики")]
        [PropertyOrder(304)]
        [ColumnInfo(Name = "WorkSurfaceHeight")]
        public double WorkSurfaceHeight
        {
            get
            {
                return _workSurfaceHeight;
            }
            set
            {
                _workSurfaceHeight = value;
            }
        }

        /// <summary>
        /// Declared const because attribute arguments must be compile-time constants; SafeCoefK
        /// passes it as its Description.
        /// </summary>
        public const string kCoefString = "1,25 - Очень чистые помещения, а также осветительные установки с малым временем использования\n" +
                                          "1,50 - Чистые помещения с трехгодичным циклом обслуживания \n" +
                                          "1,75 - Наружное освещение, трехгодичный цикл обслуживания \n" +
                                          "2,00 - Внутреннее и наружное освещение при сильном загрязнении\n";

        /// <summary>
        /// Starts at 1.3 from _safeCoefK.
        /// </summary>
        [PropertyAttribute(Text = "Коэфф. запаса (k)", Category = "3. Светотехнические характеристики", Description = kCoefString)]
        [PropertyOrder(305)]
        [ColumnInfo(Name = "SafeCoefK")]
        public double SafeCoefK
        {
            get
            {
                return _safeCoefK;
            }
            set
            {
                _safeCoefK = value;
            }
        }

        /// <summary>
        /// One const help text, passed as Description by CeilReflection, WallReflection and
        /// FloorReflection alike.
        /// </summary>
        public const string roHelpString = "0,8 - Поверхность с высокой отражаемостью\n" +
                                            "0,7 - Поверхность белого цвета\n" +
                                            "0,5 - Светлая поверхность\n" +
                                            "0,3 - Поверхность серого цвета\n" +
                                            "0,2 - Поверхность темно-серого цвета\n" +
                                            "0,1 - Темная поверхность"
                                            ;

        /// <summary>
        /// Starting values are 0.7 for the ceiling, 0.5 for the walls and 0.3 for the floor, set by
        /// the fields at the end of the class.
        /// </summary>
        [PropertyAttribute(Text = "Потолка", Category = "4. Коэфициенты отражения", Description = roHelpString)]
        [PropertyOrder(400)]
        [ColumnInfo(Name = "CeilReflection")]
        public double CeilReflection
        {
            get { return _ceilReflection; }
            set { _ceilReflection = value; }
        }

        [PropertyAttribute(Text = "Стен", Category = "4. Коэфициенты отражения", Description = roHelpString)]
        [PropertyOrder(401)]
        [ColumnInfo(Name = "WallReflection")]
        public double WallReflection
        {
            get {return _wallReflection;}
            set {_wallReflection = value;}
        }

        [PropertyAttribute(Text = "Пола", Category = "4. Коэфициенты отражения", Description = roHelpString)]
        [PropertyOrder(402)]
        [ColumnInfo(Name = "FloorReflection")]
        public double FloorReflection
        {
            get { return _floorReflection; }
            set { _floorReflection = value; }
        }

        /// <summary>
        /// Field initializers run when the object is created, before any constructor body, so their
        /// place after the properties does not matter; they are the defaults a new record gets.
        /// </summary>
        private EnvExplCategoryEnum _envExplCategory = EnvExplCategoryEnum.Not_explosion;

        private EnvFireCategoryEnum _envFireCategory = EnvFireCategoryEnum.Not_fire;

        private double _envTemperature = 20;

        private EnvLightLookCategoryEnum _envLightLookCategory = EnvLightLookCategoryEnum.Look_VIIId;

        /// <summary>
        /// All three illumination values start at 100.
        /// </summary>
        private double _envLumLn = 100;

        private double _envLumLl = 100;

        private double _envLumSd = 100;

        private double _workSurfaceHeight = 0.8;

        private double _safeCoefK = 1.3;

        private double _ceilReflection = 0.7;

        private double _wallReflection = 0.5;

        private double _floorReflection = 0.3;

        /// <summary>
        /// Returns one fixed image value for every record, whatever its settings.
        /// </summary>
        public override System.Enum Image
        {
            get { return Galmeria.ObjectLib.WireCommon.Images.RoomRecord; }
        }
    }
}

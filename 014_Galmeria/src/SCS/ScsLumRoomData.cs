/*
 * Holds the lighting-calculation inputs and results for one room contour or lighting-area contour,
 * shown in a property grid and stored through the Ugo attributes. Many properties read and write
 * through the contour when it is an ScsRoomContour, and fall back to fixed defaults when it is
 * not. The DynamicPropertyFilter attributes use IsRoomContour to choose between room-only
 * properties and area-only properties. Point-method results are stored at full precision and shown
 * rounded to two decimals. Isolines are kept as an XML string and rebuilt from that string on
 * every read of LpmIsoLines. Setting Contour also points the current LpmResultData's Area at it,
 * so a LpmResultData assigned later keeps whatever Area it already had.
 */
using System;
using System.Collections.Generic;
using Galmeria.Acad;
using Galmeria.Electrica;
using Galmeria.Reflection;
using Galmeria.Studio;
using Galmeria.Studio.Reflection;
using Galmeria.CAE.Report.RoomExplication;
using Galmeria.Studio.Tree;
using Galmeria.Studio.Utils;
using Galmeria.Utils;
using System.ComponentModel;
using System.Xml;
using System.Text;
using Galmeria.Data.UI;
using Galmeria.Design;
using Galmeria.SCS.RoomServices;

namespace Galmeria.SCS
{
    [UgoType(UgoTypes.ScsLumRoomData, Text = "ScsLumRoomData", Version = version, IsDo = true)]
    public class ScsLumRoomData
    {
        /// <summary>
        /// Passed as the Version value of the UgoType attribute on this class.
        /// </summary>
        public const int version = 6;

        #region Поля ккласса

        [UgoProperty]
        public bool KiCalcComplete { get; set; }
        [UgoProperty]
        public bool PmCalcComplete { get; set; }

        /// <summary>
        /// Stays null until Contour is assigned. The contour-backed getters use "as" casts, so a
        /// null contour gives their fallback values.
        /// </summary>
        private AcadContour _contour =null;
        private LpmResultData _lpmResultData = new LpmResultData();
        /// <summary>
        /// Default reflectance fractions for walls (0.5), floor (0.3) and ceiling (0.7). The floor
        /// and ceiling setters accept only values from 0 to 1.
        /// </summary>
        private double _roWalls = 0.5;
        private double _roSurface = 0.3;
        private double _roCeiling = 0.7;
        /// <summary>
        /// Default safety factor. The SafeCoefK setter keeps it above zero.
        /// </summary>
        private double _safeCoefK = 1.3;
        private double _coefZ = 1.15;
        private double _workSurfaceHeight = 0.8;
        /// <summary>
        /// A negative value means no height has been set. For a room contour,
        /// LightingMountHeightPrp then shows the room height.
        /// </summary>
        private double _lightingMountHeight = -1;        
        private double _calcLux;
        private int _typeOfSourceId = -1;
        private int _lightingCount = 3;
        private string _eta = string.Empty;
        private string _ki = string.Empty;


        /// <summary>
        /// Used only when the contour is not a room. For room contours, ReqLuxPm returns ReqLux
        /// instead.
        /// </summary>
        double _reqLuxPm = 100;

        /// <summary>
        /// Static, so one table type is shared by every instance. It is set through
        /// SetLightingType.
        /// </summary>
        private static Type _lightingTableType;
        private bool _interpolate;

        /// <summary>
        /// Default of 1000. LpmDotFieldMaxPnts stores any value it is given.
        /// </summary>
        private int _lpmDotFieldMaxPnts = 1000;
        private IsolineDrawMode _isolineDrawMode;
        /// <summary>
        /// XML text behind LpmIsoLines. An empty string makes LpmIsoLines return the default
        /// single-isoline tree.
        /// </summary>
        private string _isolinesSerializasion = string.Empty;
        /// <summary>
        /// These four flags default to true. The DefValue = true on the drawing-flag attributes
        /// matches the three drawing fields.
        /// </summary>
        private bool _calculateReflections = true;
        private bool _lpmDrawIsolinesToContour = true;
        private bool _lpmDrawIsolines = true;
        private bool _lpmDrawDotField = true;


        #endregion

        /// <summary>
        /// The contour whose room data and area the rest of the class reads.
        /// </summary>
        internal AcadContour Contour
        {
            get
            {
                return _contour;
            }
            set
            {
                // A null value fails both "is" tests, so null throws ArgumentException just like
                // an unsupported contour type.
                if (!((value is ScsRoomContour) || (value is LightingAreaContour)))
                {
                    throw new ArgumentException("value");
                }
                _contour = value;
                // The "as" cast stores null in Area when the contour does not implement ILpmArea.
                _lpmResultData.Area = _contour as ILpmArea;
            }
        }
        /// <summary>
        /// The setter replaces the whole object and does not re-link it to the current Contour.
        /// </summary>
        public LpmResultData LpmResultData
        {
            get
            {
                return _lpmResultData;
            }
            set
            {
                _lpmResultData = value;
            }
        }

        /// <summary>
        /// Target of the DynamicPropertyFilter attributes. Filters set to "True" show a property
        /// only for room contours, and filters set to "False" show it only for area contours.
        /// </summary>
        [Property(Visible = false)]
        public bool IsRoomContour { get { return Contour is ScsRoomContour; } }

        #region Свойства

        /// <summary>
        /// название свойства и его значения для учета свойства
        /// </summary>
        [RoomExplField(Text = "Разряд зрительных работ")]
        [Property(Text = "Разряд зрительных работ",
           Category = "1. Светотехнические характеристики")]
        [PropertyOrder(110)]
        [DynamicPropertyFilter("IsRoomContour", "True")]
        public EnvLightLookCategoryEnum LightLookCategory
        {
            get
            {
                // Delegates to the room contour. For any other contour, or a null one, the getter
                // returns Look_A1 and the setter does nothing.
                var rc = Contour as ScsRoomContour;
                if (rc != null)
                    return rc.EnvLightLookCategory;
                return EnvLightLookCategoryEnum.Look_A1;
            }
            set
            {
                var rc = Contour as ScsRoomContour;
                if (rc != null)
                    rc.EnvLightLookCategory = value;
            }
        }

        [RoomExplField(Text = "Нормированная освещенность для ЛН, лк")]
        [Property(Text = "Нормированная освещенность для ЛН, лк",
             Category = "1. Светотехнические характеристики")]
        [PropertyOrder(120)]
        [TypeConverter(typeof(ValueListConverterNonExclusive<double>))]
        [DynamicPropertyFilter("IsRoomContour", "True")]
        public double LumLn
        {
            get
            {
                // Returns 0 for a non-room contour. The setter then drops the value, so nothing is
                // stored for areas.
                var rc = Contour as ScsRoomContour;
                if (rc != null)
                    return rc.EnvLumLn;
                return 0;
            }
            set
            {
                var rc = Contour as ScsRoomContour;
                if (rc != null)
                    rc.EnvLumLn = value;
            }
        }

        /// <summary>
        /// LumLnValues, LumLlValues and LumSdValues all parse the same EnvLumScale.LumScaleString.
        /// They hold the same numbers, and each read builds a new list.
        /// </summary>
        public List<double> LumLnValues
        {
            get { return StringToDoubleParser.ConvertStringToDoubleList(EnvLumScale.LumScaleString); }
        }

        [RoomExplField(Text = "Нормированная освещенность для РЛ, лк")]
        [DynamicPropertyFilter("IsRoomContour", "True")]
        [Property(Text = "Нормированная освещенность для РЛ, лк",
            Category = "1. Светотехнические характеристики")]
        [PropertyOrder(130)]
        [TypeConverter(typeof(ValueListConverterNonExclusive<double>))]
        public double LumLl
        {
            get
            {
                var rc = Contour as ScsRoomContour;
                if (rc != null)
                    return rc.EnvLumLl;
                return 0;
            }
            set
            {
                var rc = Contour as ScsRoomContour;
                if (rc != null)
                    rc.EnvLumLl = value;
            }
        }

        public List<double> LumLlValues
        {
            get { return StringToDoubleParser.ConvertStringToDoubleList(EnvLumScale.LumScaleString); }
        }


        [PropertyOrder(140)]
        [DynamicPropertyFilter("IsRoomContour", "True")]
        [Property(Text = "Нормированная освещенность для СД, лк",
            Category = "1. Светотехнические характеристики")]
        [RoomExplField(Text = "Нормированная освещенность для СД, лк")]
        [TypeConverter(typeof(ValueListConverterNonExclusive<double>))]
        public double LumSd
        {
            get
            {
                var rc = Contour as ScsRoomContour;
                if (rc != null)
                    return rc.EnvLumSd;
                return 0;
            }
            set
            {
                var rc = Contour as ScsRoomContour;
                if (rc != null)
                    rc.EnvLumSd = value;
            }
        }

        public List<double> LumSdValues
        {
            get { return StringToDoubleParser.ConvertStringToDoubleList(EnvLumScale.LumScaleString); }
        }

        [Property(Text = "Рекомендуемый источник света",
            Category = "1. Светотехнические характеристики")]
        [DynamicPropertyFilter("IsRoomContour", "True")]
        [PropertyOrder(150)]
        [RoomExplField(Text = "Рекомендуемый источник света")]
        public EnvLightingTypeEnum LightingType
        {
            get
            {
                var rc = Contour as ScsRoomContour;
                if (rc != null)
                    return rc.EnvLightingType;
                // Falls back to LN, so ReqLux on a room would take its LN branch. ReqLux returns 0
                // early for non-rooms anyway.
                return EnvLightingTypeEnum.LN;
            }
            set
            {
                var rc = Contour as ScsRoomContour;
                if (rc != null)
                    rc.EnvLightingType = value;
            }
        }


        [RoomExplField(Text = "К стен")]
        [UgoProperty]
        [Property(Text = "Коэффициент отражения стен ρст, о.е.",
             Category = "2. Светотехнические коэффициенты",
             Description =
             "0,8 - Поверхность с высокой отражаемостью\n0,7 - Поверхность белого цвета\n0,5 - Светлая поверхность\n0,3 - Поверхность серого цвета\n0,2 - Поверхность темно-серого цвета\n0,1 - Темная поверхность")]
        [DynamicPropertyFilter("IsRoomContour", "True")]
        [PropertyOrder(220)]
        public double RoWalls
        {
            get
            {
                return _roWalls;
            }
            // Unlike RoSurface and RoCeiling, this setter stores the value without a 0 to 1 range
            // check.
            set
            {
                _roWalls = value;
            }
        }

        [RoomExplField(Text = "К пола")]
        [DynamicPropertyFilter("IsRoomContour", "True")]
        [UgoProperty]
        [Property(Text = "Коэффициент отражения пола ρпол, о.е.",
             Category = "2. Светотехнические коэффициенты",
             Description =
             "0,8 - Поверхность с высокой отражаемостью\n0,7 - Поверхность белого цвета\n0,5 - Светлая поверхность\n0,3 - Поверхность серого цвета\n0,2 - Поверхность темно-серого цвета\n0,1 - Темная поверхность")]
        [PropertyOrder(230)]
        public double RoSurface
        {
            get
            {
                return _roSurface;
            }
            set
            {
                // Values outside 0 to 1 are ignored silently. For example, assigning 1.2 leaves
                // the previous 0.3.
                if (value >= 0 && value <= 1)
                {
                    _roSurface = value;
                }
            }
        }

        [RoomExplField(Text = "К потолка")]
        [PropertyOrder(210)]
        [DynamicPropertyFilter("IsRoomContour", "True")]
        [UgoProperty]
        [Property(Text = "Коэффициент отражения потолка ρпот, о.е.",
             Category = "2. Светотехнические коэффициенты",
             Description =
             "0,8 - Поверхность с высокой отражаемостью\n0,7 - Поверхность белого цвета\n0,5 - Светлая поверхность\n0,3 - Поверхность серого цвета\n0,2 - Поверхность темно-серого цвета\n0,1 - Темная поверхность")]
        public double RoCeiling
        {
            get
            {
                return _roCeiling;
            }
            set
            {
                // Same range rule as RoSurface. For example, -0.1 is ignored and the ceiling stays
                // at its last valid value.
                if (value >= 0 && value <= 1)
                {
                    _roCeiling = value;
                }
            }
        }


        [Property(Text = "Коэффициент запаса Кз, о.е.",
             Category = "2. Светотехнические коэффициенты",
             Description =
                 "1,25 - Очень чистые помещения, а также осветительные установки с малым временем использования\n" +
                 "1,50 - Чистые помещения с трехгодичным циклом обслуживания \n" +
                 "1,75 - Наружное освещение, трехгодичный цикл обслуживания \n" +
                 "2,00 - Внутреннее и наружное освещение при сильном загрязнении\n"
             )]
        [UgoProperty]
        [RoomExplField(Text = "К запаса")]
        public double SafeCoefK
        {
            get
            {
                return _safeCoefK;
            }
            set
            {
                // Zero and negative values are ignored, so the coefficient always stays positive.
                if (value > 0)
                {
                    _safeCoefK = value;
                }
            }
        }

        [Property(Text = "Максимальная неравномерность освещенности (Еср/Еmin), о.е.",
            Category = "2. Светотехнические коэффициенты")]
        [UgoProperty]
        [DynamicPropertyFilter("IsRoomContour", "True")]
        [RoomExplField(Text = "Неравномерность освещенности Eср/Еmin (Метод Ки)")]
        public double CoefZ
        {
            get
            {
                return _coefZ;
            }
            set
            {
                _coefZ = value;
            }
        }


        [RoomExplField(Text = "Нормируемая освещенность")]
        [PropertyOrder(360)]
        [Property(Text = "Нормируемая освещенность, лк",
            Category = "3. Расчет освещенности. Метод Ки")]
        [DynamicPropertyFilter("IsRoomContour", "True")]
        public double ReqLux
        {
            // Picks the normative illuminance that matches the room's LightingType. LN uses
            // EnvLumLn, DIOD uses EnvLumSd, and every other type uses EnvLumLl. For example, a
            // DIOD room with EnvLumSd = 300 gives 300. A non-room contour gives 0.
            get
            {
                var rc = Contour as ScsRoomContour;
                if (rc == null)
                    return 0;
                switch (LightingType)
                {
                    case EnvLightingTypeEnum.LN:
                        return rc.EnvLumLn;
                    case EnvLightingTypeEnum.DIOD:
                        return rc.EnvLumSd;
                    default:
                        return rc.EnvLumLl;
                }
            }
        }

        [RoomExplField(Text = "Рассчитанная освещенность (Метод Ки)")]
        [PropertyOrder(370)]
        [DynamicPropertyFilter("IsRoomContour", "True")]
        [Property(Text = "Вычисленная освещенность, лк",
            Category = "3. Расчет освещенности. Метод Ки",
            ReadOnly = true)]
        [UgoProperty]        
        public double CalcLux
        {
            // Stored only. This class never computes it, and the grid shows it read-only.
            get
            {
                return _calcLux;
            }
            set
            {
                _calcLux = value;
            }
        }

        [Property(Text = "Высота рабочей поверхности, м",
            Category = "1. Светотехнические характеристики")]
        [UgoProperty]
        [PropertyOrder(160)]
        [RoomExplField(Text = "Высота рабочей поверхности")]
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

        [UgoProperty]
        public double LightingMountHeight
        {
            get
            {
                return _lightingMountHeight;
            }
            set
            {
                _lightingMountHeight = value;
            }
        }
        [PropertyOrder(310)]
        [Property(Text = "Высота установки светильника, м",
            Category = "3. Расчет освещенности. Метод Ки")]
        [DynamicPropertyFilter("IsRoomContour", "True")]
        public double LightingMountHeightPrp
        {
            get
            {
                // With the default -1 on a room whose RoomHeight is 3.0, this returns 3.0. On an
                // area contour it returns the raw -1. Assigning any non-negative value replaces
                // the room-height fallback, and assigning a negative value brings the fallback
                // back.
                if (_lightingMountHeight < 0 && Contour is ScsRoomContour)
                    return (Contour as ScsRoomContour).RoomHeight;
                return LightingMountHeight;
            }
            set
            {
                LightingMountHeight = value;
            }
        }
        [UgoProperty]
        [PropertyOrder(320)]
        [Property(Text = "Расчет по",
            Category = "3. Расчет освещенности. Метод Ки")]
        [DynamicPropertyFilter("IsRoomContour", "True")]
        public ElLumLtCalcMode CalcMode
        {
            // Persisted calculation mode for the Ki-method section, shown only for room contours.
            get;
            set;
        }

        [PropertyOrder(330)]
        [DynamicPropertyFilter("IsRoomContour", "True")]
        [Property(Text = "Светильник",
    Category = "3. Расчет освещенности. Метод Ки",
    EditorType = typeof(DbIdEditorModal))]
        [TypeConverter(typeof(DbIdConverter))]
        [UgoProperty]
        public int LightingDbId
        {
            // Database id of the chosen luminaire. LightingDbIdType supplies the table type that
            // DbIdEditorModal and DbIdConverter work against.
            get;
            set;
        }

        public Type LightingDbIdType
        {
            get
            {
                // Returns the static table type, so all instances report the same type. It is null
                // until SetLightingType has been called.
                return _lightingTableType;
            }
        }

        /// <summary>
        /// Sets the lighting table type for the whole process rather than for this instance.
        /// </summary>
        public static void SetLightingType(Type ltType)
        {
            _lightingTableType = ltType;
        }

        [Property(Text = "Вычисленное количество светильников, шт.",
            Category = "3. Расчет освещенности. Метод Ки",
            ReadOnly = true)]
        [DynamicPropertyFilter("IsRoomContour", "True")]
        [UgoProperty]
        [PropertyOrder(340)]
        public int CalcLightingsCount
        {
            // Filled in from outside this class and shown read-only next to MountedLightingsCount.
            get;
            set;
        }


        [UgoProperty]
        [DynamicPropertyFilter("IsRoomContour", "True")]
        [PropertyOrder(350)]
        [Property(Text = "Установленное количество светильников, шт.",
    Category = "3. Расчет освещенности. Метод Ки",
    ReadOnly = true)]

        public int MountedLightingsCount
        {
            get;
            set;
        }

        [UgoProperty]
        public int TypeOfSourceId
        {
            get
            {
                return _typeOfSourceId;
            }
            set
            {
                _typeOfSourceId = value;
            }
        }



        [UgoProperty]
        public int LightingCount
        {
            get
            {
                return _lightingCount;
            }
            set
            {
                _lightingCount = value;
            }
        }

        [RoomExplField(Text = "Eta")]
        [UgoProperty]
        public string Eta
        {
            get
            {
                return _eta;
            }
            set
            {
                _eta = value;
            }
        }

        [RoomExplField(Text = "Ки")]
        [UgoProperty]
        public string Ki
        {
            get
            {
                return _ki;
            }
            set
            {
                _ki = value;
            }
        }



        /// <summary>
        /// For a room contour this returns RoomReqLuxPm, which is ReqLux, and ignores _reqLuxPm.
        /// The setter still writes _reqLuxPm, so assigning a value to a room has no visible effect
        /// until the contour is an area.
        /// </summary>
        [Property(Text = "Нормируемая освещенность, лк",
    DynamicPropertyCategory = true,
    DynamicCategoryProp = "LpmCategoryName")]
        [DynamicPropertyFilter("IsRoomContour", "False")]
        [RoomExplField(Text = "Нормируемая освещенность (Точечный метод)")]
        [UgoProperty]
        [PropertyOrder(435)]
        public double ReqLuxPm
        {
            get
            {
                var rc = Contour as ScsRoomContour;
                if (rc != null)
                    return RoomReqLuxPm;
                return _reqLuxPm;
            }
            set
            {
                _reqLuxPm = value;
            }
        }

        /// <summary>
        /// Shown for rooms in place of ReqLuxPm. Both use PropertyOrder 435, and their filters are
        /// opposite, so only one of them is visible at a time.
        /// </summary>
        [PropertyOrder(435)]
        [RoomExplField(Text = "Нормируемая освещенность (Точечный метод)")]
        [DynamicPropertyFilter("IsRoomContour", "True")]
        [Property(Text = "Нормируемая освещенность, лк",
    DynamicPropertyCategory = true,
    DynamicCategoryProp = "LpmCategoryName")]
        public double RoomReqLuxPm
        {
            get
            {
                return this.ReqLux;
            }
        }

        /// <summary>
        /// Raw persisted maximum. EMaxProp shows the same value rounded.
        /// </summary>
        [UgoProperty]
        public double LpmEMax { get; set; }

        [Property(Text = "Максимальная освещенность Emax, лк",
        ReadOnly = true,
        DynamicPropertyCategory = true,
        DynamicCategoryProp = "LpmCategoryName")]
        [PropertyOrder(440)]
        [RoomExplField(Text = "Максимальная освещенность Еmax (Точечный метод)")]
        public double EMaxProp
        {
            // Rounded only for display. The stored LpmEMax keeps full precision.
            get { return Math.Round(LpmEMax, 2); }
        }

        [UgoProperty]
        public double LpmEMin { get; set; }

        [Property(Text = "Минимальная освещенность Emin, лк",
    ReadOnly = true,
    DynamicPropertyCategory = true,
    DynamicCategoryProp = "LpmCategoryName")]
        [RoomExplField(Text = "Минимальная освещенность Еmin (Точечный метод)")]
        [PropertyOrder(450)]
        public double EMinProp
        {
            // Display-only rounding of LpmEMin, with the same rule as EMaxProp.
            get { return Math.Round(LpmEMin, 2); }
        }

        [UgoProperty]
        public double LpmEAverage { get; set; }

        [RoomExplField(Text = "Средняя освещенность Еср. (Точечный метод)")]
        [Property(Text = "Средняя освещенность Eср, лк",
    ReadOnly = true,
    DynamicPropertyCategory = true,
    DynamicCategoryProp = "LpmCategoryName")]
        [PropertyOrder(460)]
        public double EAverageProp
        {
            // Display-only rounding of LpmEAverage.
            get { return Math.Round(LpmEAverage, 2); }
        }

        /// <summary>
        /// Uniformity ratio. For example, Eavg = 300 and Emin = 200 give 1.5. When Emin is 0 the
        /// getter returns 0 instead of the infinity or NaN that double division would produce.
        /// </summary>
        public double LpmEavgToEmin
        {
            get
            {
                if (LpmEMin != 0)
                {
                    return LpmEAverage / LpmEMin;
                }
                return 0;
            }
        }
        [PropertyOrder(470)]
        [RoomExplField(Text = "Неравномерность освещенности Eср/Emin (Точечный метод)")]
        [Property(Text = "Неравномерность освещенности Еср/Еmin, о.е.",
    ReadOnly = true,
    DynamicPropertyCategory = true,
    DynamicCategoryProp = "LpmCategoryName")]
        public double EavgToEminProp
        {
            // Rounds the ratio to two decimals. For example, 1.4666 shows as 1.47.
            get { return Math.Round(LpmEavgToEmin, 2); }
        }

        [UgoProperty]
        [Property(Text = "Светильники",
            ReadOnly = true,
            DynamicPropertyCategory = true,
            DynamicCategoryProp = "LpmCategoryName")]
        [PropertyOrder(430)]
        public string Lightnings { get; set; }


        /// <summary>
        /// Shares PropertyOrder 410 with LpmCalculateReflectionsPrp.
        /// </summary>
        [PropertyOrder(410)]
        [Property(Text = "Точность разбиения расчетной поверхности",
            DynamicPropertyCategory = true,
            DynamicCategoryProp = "LpmCategoryName")]
        [UgoProperty]
        public int LpmDotFieldMaxPnts
        {
            get
            {
                return _lpmDotFieldMaxPnts;
            }
            set
            {
                _lpmDotFieldMaxPnts = value;
            }
        }

        [UgoProperty]
        public string IsolinesSerializasion
        {
            get
            {
                return _isolinesSerializasion;
            }
            set
            {
                _isolinesSerializasion = value;
            }
        }
        /// <summary>
        /// Persisted flag behind LpmCalculateReflectionsPrp, default true.
        /// </summary>
        [UgoProperty]
        public bool LpmCalculateReflections
        {
            get
            {
                return _calculateReflections;
            }
            set
            {
                _calculateReflections = value;
            }
        }
        [PropertyOrder(410)]
        [DynamicPropertyFilter("IsRoomContour", "True")]
        [Property(Text = "Учитывать отраженный свет",
            DynamicPropertyCategory = true,
            DynamicCategoryProp = "LpmCategoryName")]
        public bool LpmCalculateReflectionsPrp
        {
            get
            {
                // Non-room contours always read false here. The setter still writes the stored
                // flag, which takes effect if the contour is a room.
                if (!this.IsRoomContour)
                    return false;
                return LpmCalculateReflections;
            }
            set
            {
                LpmCalculateReflections = value;
            }
        }

        [Property(Text = "Чертить изолинии по контуру",
           DynamicPropertyCategory = true,
            DynamicCategoryProp = "LpmCategoryName")]
        [UgoProperty(DefValue = true)]
        [PropertyOrder(490)]
        public bool LpmDrawIsolinesToContour
        {
            get
            {
                return _lpmDrawIsolinesToContour;
            }
            set
            {
                _lpmDrawIsolinesToContour = value;
            }
        }

        [PropertyOrder(480)]
        [UgoProperty(DefValue = true)]
        [Property(Text = "Чертить изолинии",
            DynamicPropertyCategory = true,
            DynamicCategoryProp = "LpmCategoryName")]
        public bool LpmDrawIsolines
        {
            get
            {
                return _lpmDrawIsolines;
            }
            set
            {
                _lpmDrawIsolines = value;
            }
        }

        [UgoProperty(DefValue = true)]
        [Property(Text = "Чертить сетку освещенности",
            DynamicPropertyCategory = true,
            DynamicCategoryProp = "LpmCategoryName")]
        [PropertyOrder(510)]
        public bool LpmDrawDotField
        {
            get
            {
                return _lpmDrawDotField;
            }
            set
            {
                _lpmDrawDotField = value;
            }
        }




        /// <summary>
        /// Each read parses the XML into a new IlluminationRootItem. Edits to the returned object
        /// are kept only if it is assigned back through the setter.
        /// </summary>
        public IlluminationRootItem LpmIsoLines
        {
            get
            {
                IlluminationRootItem isoLines = null;
                try
                {
                    if (!string.IsNullOrEmpty(_isolinesSerializasion))
                    {
                        var doc = new XmlDocument();
                        doc.LoadXml(_isolinesSerializasion);
                        var serializer = new ItemSerializer();
                        isoLines = new IlluminationRootItem();
                        serializer.Load(doc, isoLines);
                    }
                }
                catch (Exception ex)
                {
                    // A parse or load failure is logged and treated like an empty string, so the
                    // caller gets the default tree rather than an exception.
                    ExceptionLogger.Log(ex);
                    isoLines = null;
                }
                if (isoLines == null)
                    return GetDefaultIlluminationRootItem();
                return isoLines;
            }
            set
            {
                // Null clears the stored XML. The next read then yields the default tree.
                if (value == null)
                {
                    _isolinesSerializasion = string.Empty;
                    return;
                }
                var sb = new StringBuilder();
                try
                {
                    var xmlWriter = XmlWriter.Create(sb);
                    var serializer = new ItemSerializer();
                    if (xmlWriter != null)
                    {
                        serializer.Save(xmlWriter, value);
                        // Closing flushes the writer into sb, so sb.ToString() must run after this
                        // line to get the complete XML.
                        xmlWriter.Close();
                    }
                    _isolinesSerializasion = sb.ToString();
                }
                catch (Exception ex)
                {
                    // A failed save is logged and the XML is cleared, so the next read falls back
                    // to the default tree.
                    ExceptionLogger.Log(ex);
                    _isolinesSerializasion = string.Empty;
                }
            }
        }

        [Property(Text = "Дополнительные изолинии",
            DynamicPropertyCategory = true,
            DynamicCategoryProp = "LpmCategoryName",
            EditorType = typeof(SelectObjectEditor))]
        [PropertyOrder(500)]
        public IlluminationRootItem IsoLinesProp
        {
            get
            {
                // An empty tree is replaced by the default and written back into the XML. The
                // assignment expression returns that default object directly, without parsing it
                // again.
                if (LpmIsoLines.Children.Count == 0)
                {
                    return LpmIsoLines = GetDefaultIlluminationRootItem();
                }
                return LpmIsoLines;
            }
            set { LpmIsoLines = value; }
        }

        public IlluminationRootItem SelectIsoLinesProp()
        {
            // Passes the current isolines to the legend color service. The result is returned to
            // the caller and is not stored here.
            return LpmResultData.LegendColorService.SelectIsolines(LpmIsoLines);
        }
        [UgoProperty]
        public bool LpmInterpolate
        {
            get
            {
                // Persisted point-method flag backed by _interpolate, default false.
                return _interpolate;
            }
            set
            {
                _interpolate = value;
            }
        }
        [UgoProperty]
        public IsolineDrawMode LpmIsolineDrawMode
        {
            get
            {
                // Persisted isoline drawing mode; it defaults to the enum's zero value.
                return _isolineDrawMode;
            }
            set
            {
                _isolineDrawMode = value;
            }
        }

        #endregion Свойства

        /// <summary>
        /// Used as DynamicCategoryProp by the point-method properties. Rooms put the point method
        /// in section 4 because sections 1 to 3 hold the room-only Ki-method properties. Areas,
        /// which have no Ki section, put it in section 3.
        /// </summary>
        public string LpmCategoryName
        {
            get
            {
                if (Contour is ScsRoomContour)
                    return "4. Расчет освещенности. Точечный метод";
                return "3. Расчет освещенности. Точечный метод";
            }
        }

        /// <summary>
        /// Builds a tree with one red isoline at ReqLuxPm. For example, an LN room with EnvLumLn =
        /// 200 gets an isoline at 200, and an area contour with untouched settings gets one at 100.
        /// </summary>
        private IlluminationRootItem GetDefaultIlluminationRootItem()
        {
                IlluminationRootItem isoLines = new IlluminationRootItem();
            var it = new IlluminationItem();
            it.Illumination = ReqLuxPm;
            it.IlluminationColor = CwColors.Red;
            isoLines.Children.Add(it);
            return isoLines;
        }
    }
}

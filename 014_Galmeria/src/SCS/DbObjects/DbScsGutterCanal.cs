/*
 * Describes a cable tray catalogue entry with its packaging, tray type, cover flag, load graph,
 * mass and dimensions. Its getters replace non-positive or out-of-range values with defaults.
 * BoxMeasureUnit says whether the packed quantity is in metres or in segments, and LengthInBox
 * converts that quantity to metres using SegLength. The load graph is kept as an XML string:
 * MaxLoadingFunc parses it or builds a default graph, and SelectGraphLoadingPrp edits that graph
 * and returns it as new XML. Category joins the tray type text with DbSeries.
 */
using System;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.Data;
using Galmeria.Reflection;
using Galmeria.Studio;
using Galmeria.Studio.Reflection;
using System.Xml;
using Galmeria.CAE.GraphEditor;
using Galmeria.Design;
using Galmeria.Utils;


namespace Galmeria.SCS.DbObjects
{
    [DataType(Name = "ScsGutterCanal", Text = "Лотки",
     Category = @"Кабеленесущие системы\Лотки\Секции прямые", ExceptApplication = new[] { ApplicationTypeEnum.SCS })]
    public class DbScsGutterCanal : DbScsCanal
    {
        // Static, so one empty-object reference is shared by every instance; SetEmptyObject on any
        // instance replaces it for all, and EmptyObjRef is null until that call.
        private static IDbObject _dbEmptyRef;
        private double _countPerBox = 1;

        private ScsBoxMeasureUnit _boxMeasureUnit;

        /// <summary>
        /// Указывает в чем измеряются объекты упакованные в одну коробку
        /// </summary>
        [PropertyOrder(108)]
        [DataFieldPrimitive(Text = "Единица измерения в упаковке",
            Category = "1. Общие параметры", DefaultValue = ScsBoxMeasureUnit.IN_METERS)]
        public ScsBoxMeasureUnit BoxMeasureUnit
        {
            get { return _boxMeasureUnit; }
            set { _boxMeasureUnit = value; }
        }
        public Int32 BoxMeasureUnitDbEnum
        {
            get { return (Int32)BoxMeasureUnit; }
            set { BoxMeasureUnit = (ScsBoxMeasureUnit)value; }
        }

        /// <summary>
        /// Количество лотков в упаковке
        /// </summary>
        [DataFieldPrimitive(Text = "Кол-во в упаковке, м", Category = "1. Общие параметры", DefaultValue = 1d,
            DynamicPropertyText = true)]
        [PropertyOrder(109)]
        public double CountPerBox
        {
            get
            {
                // A stored value of 0 or less reads as 1, which keeps LengthInBox positive.
                if (_countPerBox <= 0) return 1;
                return _countPerBox;
            }
            set
            {
                // Non-positive input is replaced by 1 instead of being rejected; for example,
                // setting -5 or 0 stores 1.
                if (value > 0) _countPerBox = value;
                else _countPerBox = 1;
            }
        }

        /// <summary>
        /// Динамический текст параметра
        /// </summary>
        public string CountPerBoxText
        {
            get
            {
                // Only IN_SEGMENTS switches the label to pieces; every other unit keeps the metre
                // label.
                if (BoxMeasureUnit == ScsBoxMeasureUnit.IN_SEGMENTS) return "Кол-во в упаковке, шт";
                else return "Кол-во в упаковке, м";
            }
        }

        /// <summary>
        /// Длина лотка в упаковке, пересчитанная в метры
        /// </summary>
        public double LengthInBox
        {
            get
            {
                switch (BoxMeasureUnit)
                {
                    // Example: IN_METERS with CountPerBox 6 gives 6 m, and IN_SEGMENTS with
                    // CountPerBox 4 and SegLength 3 gives 12 m. Any other value, such as an
                    // unmatched integer set through BoxMeasureUnitDbEnum, throws.
                    case ScsBoxMeasureUnit.IN_METERS:
                        return CountPerBox;
                    case ScsBoxMeasureUnit.IN_SEGMENTS:
                        return CountPerBox * SegLength;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        private ScsGutterType _gutterType;

        /// <summary>
        /// Тип лотка
        /// </summary>
        [PropertyOrder(202)]
        [DataFieldPrimitive(Text = "Тип лотка", Category = "2. Технические данные")]
        public ScsGutterType GutterType
        {
            get { return _gutterType; }
            // Assigned through the base helper SetCategoryChangedValue instead of directly;
            // Category below is built from GutterType, so a type change also changes the category
            // text.
            set { SetCategoryChangedValue(ref _gutterType, value); }
        }

        public Int32 GutterTypeDbEnum
        {
            get { return (Int32)GutterType; }
            set { GutterType = (ScsGutterType)value; }
        }

        /// <summary>
        /// Поставляется с крышкой
        /// </summary>
        [PropertyOrder(203)]
        [DataFieldPrimitive(Text = "Поставляется с крышкой", Category = "2. Технические данные")]
        public bool IsCovered { get; set; }

        // An empty string means no graph has been saved, and MaxLoadingFunc then returns a fresh
        // default graph.
        private string _graphLoadingEditor = string.Empty;

        [PropertyOrder(299)]
        [DataFieldPrimitive(Text = "График допустимых нагрузок",
            Category = "3. Механические данные", TypeConverter = typeof(GraphPropertyConverter),
            EditorType = typeof(SelectObjectEditor))]
        public string GraphLoadingPrp
        {
            get { return _graphLoadingEditor; }
            set { _graphLoadingEditor = value; }
        }

        // Builds the default load graph with length in metres on X, load in kg/m on Y, fixed
        // colors and line widths, and interpolation enabled. Its title includes DbName as it is at
        // the time of the call.
        private GraphItem CreateNewLoadGraph()
        {
            var loadingFunction = new GraphItem()
            {
                IsAxisPropReadOnly = true,
                NameX = "L, м",
                NameY = "Q, кг/м",
                NameXReadOnly = "L, м",
                NameYReadOnly = "Q, кг/м",
                Name = "График допустимых нагрузок " + DbName,
                ColorX = CwColors.Black,
                ColorY = CwColors.Black,
                GraphColor = CwColors.Blue,
                PointColor = CwColors.Blue,
                GridColor = CwColors.Black,
                TextSizeAxis = 50,
                StepX = 1,
                StepY = 10,
                TextSizeName = 60,
                GraphLineThickness = 7,
                PointThickness = 2,
                ThicknessGrid = 1,
                ThicknessX = 3,
                ThicknessY = 3,
                IsInterpolate = true,
                FieldX = 10,
                FieldY = 10,
                XInZero = true,
                YInZero = true
            };
            return loadingFunction;
        }

        public GraphItem MaxLoadingFunc
        {
            get
            {
                // Each read builds a new GraphItem, so changes made to a returned item are kept
                // only if written back into GraphLoadingPrp.
                GraphItem graphItem;
                if (String.IsNullOrEmpty(GraphLoadingPrp))
                {
                    graphItem = CreateNewLoadGraph();
                }
                else
                {
                    try
                    {
                        var doc = new XmlDocument();
                        // With XmlResolver set to null, LoadXml does not fetch external DTDs or
                        // entities referenced by the stored string.
                        doc.XmlResolver = null;
                        doc.LoadXml(GraphLoadingPrp);
                        var serializer = new ItemSerializer();
                        // IsAxisPropReadOnly is set before loading, as in the default graph, and
                        // ItemSerializer.Load then populates this instance from the XML.
                        graphItem = new GraphItem() { IsAxisPropReadOnly = true };
                        serializer.Load(doc, graphItem);
                    }
                    catch (Exception)
                    {
                        // Any parse or load failure, such as malformed XML, falls back to the
                        // default graph instead of throwing.
                        graphItem = CreateNewLoadGraph();
                    }
                }
                return graphItem;
            }
        }
        // Opens the graph editor as a modal dialog and, once it closes, serializes the graph to an
        // XML string whatever the dialog returned. The string is returned, not stored, so the
        // caller must assign it to GraphLoadingPrp to keep it.
        public string SelectGraphLoadingPrp()
        {
            var graphItem = MaxLoadingFunc;
            var f = new GraphEditorControl();
            f.SetGraphItem(graphItem);
            f.ShowDialog();
            var sb = new System.Text.StringBuilder();
            var xw = XmlWriter.Create(sb);
            var serializer = new ItemSerializer();
            serializer.Save(xw, graphItem);
            // Closing the writer flushes it; reading sb before this could miss buffered output.
            xw.Close();
            return sb.ToString();
        }

        private string _Mass = "";
        [DataFieldPrimitive(Text = "Масса, кг/м", Category = "3. Механические данные")]
        [PropertyOrder(300)]
        public override string Mass
        {
            get { return _Mass; }
            set { _Mass = value; }
        }

        [PropertyOrder(401)]
        [DataFieldPrimitive(Text = "Длина лотка, м", Category = "4. Габариты")]
        public override double SegLength
        {
            get
            {
                // The base length is clamped like CountPerBox, so a stored value of 0 or less
                // reads as 1 m and LengthInBox never becomes zero in segment mode.
                if (base.SegLength <= 0) return 1;
                return base.SegLength;
            }
            set
            {
                if (value > 0) base.SegLength = value;
                else base.SegLength = 1;
            }
        }

        private double _gutterHeight;

        [PropertyOrder(402)]
        [DataFieldPrimitive(Text = "Высота борта, мм", Category = "4. Габариты")]
        public double GutterHeight
        {
            get { return _gutterHeight; }
            set { _gutterHeight = value; }
        }

        private double _gutterDepth;

        [PropertyOrder(403)]
        [DataFieldPrimitive(Text = "Ширина лотка, мм", Category = "4. Габариты")]
        public double GutterDepth
        {
            get { return _gutterDepth; }
            set { _gutterDepth = value; }
        }

        private double _gutterUsefullHeight;
        [PropertyOrder(404)]
        [DataFieldPrimitive(Text = "Полезная высота, мм", Category = "4. Габариты")]
        public double GutterUsefullHeight
        {
            get
            {
                // The stored useful height is used only when it lies strictly between 0 and the
                // full height. For example, with height 100, a useful height of 80 gives 80, while
                // 0 or 120 gives 100.
                if (_gutterUsefullHeight <= 0 || _gutterUsefullHeight >= _gutterHeight) return _gutterHeight;
                else return _gutterUsefullHeight;
            }
            set { _gutterUsefullHeight = value; }
        }

        private double _gutterUsefullDepth;

        [PropertyOrder(405)]
        [DataFieldPrimitive(Text = "Полезная ширина, мм", Category = "4. Габариты")]
        public double GutterUsefullDepth
        {
            get
            {
                // Same rule for width: a useful width that is 0, negative or at least GutterDepth
                // falls back to GutterDepth.
                if (_gutterUsefullDepth <= 0 || _gutterUsefullDepth >= _gutterDepth) return _gutterDepth;
                else return _gutterUsefullDepth;
            }
            set { _gutterUsefullDepth = value; }
        }

        public override string ToString()
        {
            return DbName;
        }

        public override Type ObjectType()
        {
            return typeof(ScsGutterCanal);
        }

        public override void SetEmptyObject(IDbObject emptyObject)
        {
            _dbEmptyRef = emptyObject;
        }

        // Declared new static, so DbScsGutterCanal.EmptyObjRef returns this class's field, not
        // whatever the base class exposes under that name.
        public new static IDbObject EmptyObjRef
        {
            get { return _dbEmptyRef; }
        }

        public override string Category
        {
            get
            {
                // Example: a type whose text is "A" with DbSeries "S1" gives A\S1; a type with no
                // text gives Не задан\S1.
                var txtValue = EnumManager.GetStringValue(typeof(ScsGutterType), GutterType);

                if (string.IsNullOrEmpty(txtValue))
                    txtValue = "Не задан";

                return txtValue + @"\" + DbSeries;
            }
        }
    }
}

/*
 * Holds the drawing settings for trace cuts as a serializable UGO object with property-grid
 * metadata. The settings cover what a cut shows, where its dimensions go, text sizes, note pattern
 * names and spacing distances. Each value setter writes its field and raises Modify only between
 * BeginEdit and EndEdit, so a caller can open an edit, let values change, then read Modify to see
 * whether anything was assigned. The category texts the attributes point to are computed from
 * SubProperty, which shifts every group number by two.
 */
using System;
using System.Collections.Generic;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.Design;
using Galmeria.ModuleBase;
using Galmeria.Platform;
using Galmeria.Reflection;
using Galmeria.Studio;
using Galmeria.Studio.Attributes;
using Galmeria.Studio.NoteCore;
using Galmeria.Studio.Tree;
using Galmeria.Utils;

namespace Galmeria.SCS
{
    [UgoType(2093, Version = 2, Text = "TraceCutOptions", IsDo = true, IsVisibleInUgoEditor = false)]
    public class ScsTraceCutOptions : IRefreshableObject, ISettingItem
    {
        /// <summary>
        /// Defaults go through the property setters, but _inRefresh is false in a new object, so
        /// Modify stays false. The distances are in millimetres, as their category label states.
        /// </summary>
        public ScsTraceCutOptions()
        {
            AltitudePositionType = AltitudePositionType.PLAIN;
            VertucalSizePositionType = VertucalSizePositionType.NONE;
            HorizontalSizePositionType = HorizontalSizePositionType.FOOTPLATE_BACK;
            AltitudeType = AltitudeType.LEVELS_CLEARANCE;
            VertucalSizeType = VertucalSizeType.LEVELS_CLEARANCE;
            HorizontalSizeType = HorizontalSizeType.PLAINS;
            CutAltitude = 8;
            CutVerticalChain = 8;
            VerticalChainVerticalClearance = 14;
            CutHorizontalChain = 8;
            HorizontalChainHorizontalClearance = 14;
            CutTitle = 5;
            CutNoteDistance = 20;
            CutBetweenNotes = 3;
            DrawFootplate = true;
            NoteTextSize = 2.5;
            TitleTextSize = 2.5;
        }

        /// <summary>
        /// Member-wise copy of the settings; SubProperty and Modify are not carried over and keep
        /// their defaults in the copy.
        /// </summary>
        public ScsTraceCutOptions Copy()
        {
            // The initializer runs after the constructor, so each listed value replaces the
            // constructor default. The new object is not in an edit, so these assignments leave
            // its Modify false. The DimensionStyle assignment changes nothing because that setter
            // discards its value.
            return new ScsTraceCutOptions
            {
                AltitudePositionType = AltitudePositionType,
                VertucalSizePositionType = VertucalSizePositionType,
                HorizontalSizePositionType = HorizontalSizePositionType,
                AltitudeType = AltitudeType,
                VertucalSizeType = VertucalSizeType,
                HorizontalSizeType = HorizontalSizeType,
                CutAltitude = CutAltitude,
                CutVerticalChain = CutVerticalChain,
                VerticalChainVerticalClearance = VerticalChainVerticalClearance,
                CutHorizontalChain = CutHorizontalChain,
                HorizontalChainHorizontalClearance = HorizontalChainHorizontalClearance,
                CutTitle = CutTitle,
                CutNoteDistance = CutNoteDistance,
                CutBetweenNotes = CutBetweenNotes,
                DrawFootplate = DrawFootplate,
                DimensionStyle = DimensionStyle,
                NoteTextSize = NoteTextSize,
                TitleTextSize = TitleTextSize,
                TitlePattern = TitlePattern,
                NotePattern = NotePattern
            };
        }

        /// <summary>
        /// Each value setter in this class follows this pattern: store the value, then raise Modify
        /// only while an edit opened by BeginEdit is active. Assigning the value the property
        /// already holds still raises Modify.
        /// </summary>
        private AltitudeType _altitudeType;
        [UgoProperty]
        [Serialize]
        [PropertyOrder(301)]
        [Property(Text = "Высотные отметки", DynamicPropertyCategory = true,
            DynamicCategoryProp = "DimensionCompositionCategory")]
        public AltitudeType AltitudeType {
            get { return _altitudeType; }
            set { _altitudeType = value;
                if(_inRefresh)
                    Modify = true; }
        }
        private VertucalSizeType _vertucalSizeType;
        [UgoProperty]
        [Serialize]
        [PropertyOrder(302)]
        [Property(Text = "Вертикальный размер", DynamicPropertyCategory = true, DynamicCategoryProp = "DimensionCompositionCategory")]
        public VertucalSizeType VertucalSizeType {
            get { return _vertucalSizeType; }
            set { _vertucalSizeType = value;
                if(_inRefresh)
                    Modify = true; }
        }
        private HorizontalSizeType _horizontalSizeType;
        [UgoProperty]
        [Serialize]
        [PropertyOrder(303)]
        [Property(Text = "Горизонтальный размер", DynamicPropertyCategory = true, DynamicCategoryProp = "DimensionCompositionCategory")]
        public HorizontalSizeType HorizontalSizeType {
            get { return _horizontalSizeType; }
            set { _horizontalSizeType = value;
                if(_inRefresh)
                    Modify = true; }
        }
        private bool _drawFootplate;
        [UgoProperty]
        [Serialize]
        [PropertyOrder(304)]
        [Property(Text = "Опорная поверхность", DynamicPropertyCategory = true, DynamicCategoryProp = "DimensionCompositionCategory")]
        public bool DrawFootplate {
            // Defaults to true in the constructor, unlike the other bool in this class,
            // SubProperty, which stays false.
            get { return _drawFootplate; }
            set { _drawFootplate = value;
                if(_inRefresh)
                    Modify = true; }
        }

        /// <summary>
        /// The three position settings form group 2 (group 4 with SubProperty), ordered 401 to 403,
        /// after the composition group's 301 to 304.
        /// </summary>
        private AltitudePositionType _altitudePositionType;
        [UgoProperty]
        [Serialize]
        [PropertyOrder(401)]
        [Property(Text = "Высотные отметки", DynamicPropertyCategory = true, DynamicCategoryProp = "DimensionPositionCategory")]
        public AltitudePositionType AltitudePositionType {
            get { return _altitudePositionType; }
            set { _altitudePositionType = value;
                if(_inRefresh)
                    Modify = true; }
        }
        private VertucalSizePositionType _vertucalSizePositionType;
        [UgoProperty]
        [Serialize]
        [PropertyOrder(402)]
        [Property(Text = "Вертикальный размер", DynamicPropertyCategory = true, DynamicCategoryProp = "DimensionPositionCategory")]
        public VertucalSizePositionType VertucalSizePositionType {
            get { return _vertucalSizePositionType; }
            set { _vertucalSizePositionType = value;
                if(_inRefresh)
                    Modify = true; }
        }
        private HorizontalSizePositionType _horizontalSizePositionType;
        [UgoProperty]
        [Serialize]
        [PropertyOrder(403)]
        [Property(Text = "Горизонтальный размер", DynamicPropertyCategory = true, DynamicCategoryProp = "DimensionPositionCategory")]
        public HorizontalSizePositionType HorizontalSizePositionType {
            get { return _horizontalSizePositionType; }
            set { _horizontalSizePositionType = value;
                if(_inRefresh)
                    Modify = true; }
        }

        [UgoProperty]
        [Serialize]
        [PropertyOrder(500)]
        [Property(Text = "Размер текста заголовка", DynamicPropertyCategory = true, DynamicCategoryProp = "DimensionStylesCategory")]
        public double TitleTextSize {
            // The backing field is declared below the property. Both text sizes default to 2.5 and
            // fall into the styles group, numbered 3 or 5.
            get { return _titleTextSize; }
            set { _titleTextSize = value;
                if(_inRefresh)
                    Modify = true; }
        }
        private double _titleTextSize;
        [UgoProperty]
        [Serialize]
        [PropertyOrder(501)]
        [Property(Text = "Размер текста выносок", DynamicPropertyCategory = true, DynamicCategoryProp = "DimensionStylesCategory")]
        public double NoteTextSize {
            get { return _noteTextSize; }
            set { _noteTextSize = value;
                if(_inRefresh)
                    Modify = true; }
        }
        private double _noteTextSize;
        
        [UgoProperty]
        [PropertyOrder(502)]
        [Property(Text = "Шаблон заголовка", DynamicPropertyCategory = true,
            DynamicCategoryProp = "DimensionStylesCategory", EditorType = typeof(SelectObjectEditor))]
        public string TitlePattern
        {
            // Holds only a pattern name, as returned by SelectTitlePattern. The default is an
            // empty string, the same value the selector returns when nothing is chosen.
            get { return _titlePattern; }
            set
            {
                _titlePattern = value;
                if (_inRefresh)
                    Modify = true;
            }
        }

        /// <summary>
        /// Asks the note service to pick a pattern for ScsTraceCut and maps a null result to an
        /// empty string. It returns the name without assigning TitlePattern, so Modify is raised
        /// only when the caller stores the result.
        /// </summary>
        public string SelectTitlePattern()
        {
            NotePatternItem selectedPattern = CaeModule.NoteService.UserSelect(typeof(ScsTraceCut));
            if (selectedPattern == null)
                return string.Empty;
            return selectedPattern.Name;
        }

        private string _titlePattern = string.Empty;

        [UgoProperty]
        [PropertyOrder(503)]
        [Property(Text = "Шаблон выноски", DynamicPropertyCategory = true,
            DynamicCategoryProp = "DimensionStylesCategory", EditorType = typeof(SelectObjectEditor))]
        public string NotePattern
        {
            get { return _notePattern; }
            set
            {
                _notePattern = value;
                if (_inRefresh)
                    Modify = true;
            }
        }

        public string SelectNotePattern()
        {
            // Same flow as SelectTitlePattern, but patterns are requested for PlainGroomedCables
            // and the result is meant for NotePattern.
            NotePatternItem selectedPattern = CaeModule.NoteService.UserSelect(typeof(PlainGroomedCables));
            if (selectedPattern == null)
                return string.Empty;
            return selectedPattern.Name;
        }

        private string _notePattern = string.Empty;

        [UgoProperty(DefValue = "СТИЛЬ_СЕЧЕНИЕ_КНС_СПДС")]
        [PropertyOrder(504)]
        [Property(Text = "Размерный стиль", DynamicPropertyCategory = true,
            DynamicCategoryProp = "DimensionStylesCategory",TypeConverter = typeof(ValueListConverter<string>), ReadOnly = true)]
        public string DimensionStyle
        {
            // The getter returns a fixed style name and the setter ignores its input, so the value
            // stays the same whatever is assigned, Copy included, and Modify is never raised here.
            get { return "СТИЛЬ_СЕЧЕНИЕ_КНС_СПДС" ; }
            set { }
        }

        public List<string> DimensionStyleValues
        {
            get
            {
                // A new list is built on every read from the draw service's style names, so a
                // caller can change the result without touching the service's collection.
                List<string> list = new List<string>();
                list.AddRange(ToolwareModule.AcadServices.DrawService.DimensionStyles);
                return list;
            }
        }

        /// <summary>
        /// The distance settings below form group 4 (group 6 with SubProperty), in millimetres.
        /// Constructor defaults are 14 for both clearances, 8 for both chains and the altitude
        /// mark, 5 for the title, 20 for notes and 3 between notes.
        /// </summary>
        private double _verticalChainVerticalClearance;
        [UgoProperty]
        [Serialize]
        [PropertyOrder(601)]
        [Property(Text = "Сечение - вертикальный габарит", DynamicPropertyCategory = true,
            DynamicCategoryProp = "DimensionDistanceCategory")]
        public double VerticalChainVerticalClearance
        {
            get { return _verticalChainVerticalClearance; }
            set { _verticalChainVerticalClearance = value;
                if(_inRefresh)
                    Modify = true; }
        }
        private double _cutVerticalChain;
        [UgoProperty]
        [Serialize]
        [PropertyOrder(602)]
        [Property(Text = "Сечение - вертикальная цепочка", DynamicPropertyCategory = true,
            DynamicCategoryProp = "DimensionDistanceCategory")]
        public double CutVerticalChain
        {
            get { return _cutVerticalChain; }
            set { _cutVerticalChain = value; 
                if(_inRefresh)
                    Modify = true; }
        }
        private double _cutAltitude;
        [UgoProperty]
        [Serialize]
        [PropertyOrder(603)]
        [Property(Text = "Сечение - высотная отметка", DynamicPropertyCategory = true,
            DynamicCategoryProp = "DimensionDistanceCategory")]
        public double CutAltitude
        {
            get { return _cutAltitude; }
            set { _cutAltitude = value;
                if(_inRefresh)
                    Modify = true; }
        }
        private double _horizontalChainHorizontalClearance;
        [UgoProperty]
        [Serialize]
        [PropertyOrder(604)]
        [Property(Text = "Сечение - горизонтальный габарит", DynamicPropertyCategory = true,
            DynamicCategoryProp = "DimensionDistanceCategory")]
        public double HorizontalChainHorizontalClearance
        {
            get { return _horizontalChainHorizontalClearance; }
            set { _horizontalChainHorizontalClearance = value;
                if(_inRefresh)
                    Modify = true; }
        }
        private double _cutHorizontalChain;
        [UgoProperty]
        [Serialize]
        [PropertyOrder(605)]
        [Property(Text = "Сечение - горизонтальная цепочка", DynamicPropertyCategory = true,
            DynamicCategoryProp = "DimensionDistanceCategory")]
        public double CutHorizontalChain
        {
            get { return _cutHorizontalChain; }
            set { _cutHorizontalChain = value; 
                if(_inRefresh)
                    Modify = true; }
        }
        private double _cutTitle;
        [UgoProperty]
        [Serialize]
        [PropertyOrder(606)]
        [Property(Text = "Сечение - выноска сечения", DynamicPropertyCategory = true,
            DynamicCategoryProp = "DimensionDistanceCategory")]
        public double CutTitle
        {
            get { return _cutTitle; }
            set { _cutTitle = value; 
                if(_inRefresh)
                    Modify = true; }
        }
        /// <summary>
        /// Paired with CutBetweenNotes below: by their labels, this is the offset of the notes for
        /// supporting elements and the next is the spacing between those notes.
        /// </summary>
        private double _cutNoteDistance;
        [UgoProperty]
        [Serialize]
        [PropertyOrder(607)]
        [Property(Text = "Сечение - выноски несущих элементов", DynamicPropertyCategory = true,
            DynamicCategoryProp = "DimensionDistanceCategory")]
        public double CutNoteDistance
        {
            get { return _cutNoteDistance; }
            set { _cutNoteDistance = value; 
                if(_inRefresh)
                    Modify = true; }
        }
        private double _cutBetweenNotes;
        [UgoProperty]
        [Serialize]
        [PropertyOrder(608)]
        [Property(Text = "Между выносками к несущим элементам", DynamicPropertyCategory = true,
            DynamicCategoryProp = "DimensionDistanceCategory")]
        public double CutBetweenNotes
        {
            get { return _cutBetweenNotes; }
            set { _cutBetweenNotes = value; 
                if(_inRefresh)
                    Modify = true; }
        }

        /// <summary>
        /// Within this class it is read only by the four category properties below and never raises
        /// Modify.
        /// </summary>
        [UgoProperty]
        public bool SubProperty { get; set; }

        /// <summary>
        /// With SubProperty false the groups run 1 to 4; with it true they run 3 to 6. For example,
        /// composition becomes "3. Состав сечения".
        /// </summary>
        public string DimensionCompositionCategory { get { return string.Format("{0}. Состав сечения", SubProperty ? 3 : 1); } }

        public string DimensionPositionCategory { get { return string.Format("{0}. Расположение размеров", SubProperty ? 4 : 2); } }

        public string DimensionStylesCategory { get { return string.Format("{0}. Стили", SubProperty ? 5 : 3); } }

        public string DimensionDistanceCategory { get { return string.Format("{0}. Расстояния, мм", SubProperty ? 6 : 4); } }

        /// <summary>
        /// Set by BeginEdit and cleared by EndEdit; it is the switch that lets the setters raise
        /// Modify.
        /// </summary>
        private bool _inRefresh;

        public bool Modify { get; set; }

        /// <summary>
        /// Resets Modify so only assignments made after this call are reported. Until EndEdit is
        /// called, every programmatic assignment also raises Modify.
        /// </summary>
        public void BeginEdit()
        {
            _inRefresh = true;
            Modify = false;
        }

        public void EndEdit()
        {
            // Modify is left untouched, so the caller can still read it after closing the edit.
            _inRefresh = false;
        }

        public void Refresh()
        {
        }

        public string SettingName
        {
            // ToString is not overridden here and the class has no base but object, so this yields
            // the full type name.
            get { return ToString(); }
        }

        /// <summary>
        /// Equals the Version given in the UgoType attribute on this class.
        /// </summary>
        public const int version = 2;
    }
}

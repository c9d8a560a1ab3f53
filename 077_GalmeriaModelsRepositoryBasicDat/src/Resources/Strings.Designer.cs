#nullable enable
namespace Galmeria.ModelsRepository.BasicData.Resources {
    using System;


    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Strings {

        private static global::System.Resources.ResourceManager? resourceMan;

        private static global::System.Globalization.CultureInfo? resourceCulture;

        internal Strings() {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Galmeria.ModelsRepository.BasicData.Resources.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo? Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        private static string GetString(string name) {
            return ResourceManager.GetString(name, resourceCulture) ?? throw new NullReferenceException("Resource string " + name + " is null");
        }

        public static string Arrow => GetString("Arrow");

        public static string AscendingOrder => GetString("AscendingOrder");

        public static string AttachmentPoint => GetString("AttachmentPoint");

        public static string AxisXAhead => GetString("AxisXAhead");

        public static string AxisXBack => GetString("AxisXBack");

        public static string AxisYAhead => GetString("AxisYAhead");

        public static string AxisYBack => GetString("AxisYBack");

        public static string BottomCenter => GetString("BottomCenter");

        public static string BottomLeft => GetString("BottomLeft");

        public static string BottomRight => GetString("BottomRight");

        public static string BuildingLevelRoom => GetString("BuildingLevelRoom");

        public static string CatalogedComponents => GetString("CatalogedComponents");

        public static string ColumnDisplayMode => GetString("ColumnDisplayMode");

        public static string ColumnWidth => GetString("ColumnWidth");

        public static string Comment => GetString("Comment");

        public static string Components => GetString("Components");

        public static string ConnectionPoints => GetString("ConnectionPoints");

        public static string CurrentLevel => GetString("CurrentLevel");

        public static string CurrentTableViewProfile => GetString("CurrentTableViewProfile");

        public static string DescendingOrder => GetString("DescendingOrder");

        public static string DesignedComponents => GetString("DesignedComponents");

        public static string DisplayInTableViewAndDocument => GetString("DisplayInTableViewAndDocument");

        public static string DisplayMode => GetString("DisplayMode");

        public static string DisplayOnlyInTableView => GetString("DisplayOnlyInTableView");

        public static string DoNotDisplay => GetString("DoNotDisplay");

        public static string DoNotSort => GetString("DoNotSort");

        public static string Dot => GetString("Dot");

        public static string DwgViewTemplateFamilyFilter => GetString("DwgViewTemplateFamilyFilter");

        public static string DwgViewTemplateGraphicalLayout => GetString("DwgViewTemplateGraphicalLayout");

        public static string DwgViewTemplateGraphicalLayoutMatcher => GetString("DwgViewTemplateGraphicalLayoutMatcher");

        public static string DwgViewTemplateInstanceFilter => GetString("DwgViewTemplateInstanceFilter");

        public static string DwgViewTemplatePropertyFilter => GetString("DwgViewTemplatePropertyFilter");

        public static string DwgViewTemplates => GetString("DwgViewTemplates");

        public static string ElementContainsThisOption => GetString("ElementContainsThisOption");

        public static string ElementDoesNotContainThisOption => GetString("ElementDoesNotContainThisOption");

        public static string ExtensionLineType => GetString("ExtensionLineType");

        public static string FilterByFamilyId => GetString("FilterByFamilyId");

        public static string FilterByInstanceId => GetString("FilterByInstanceId");

        public static string Graphics => GetString("Graphics");

        public static string Grip => GetString("Grip");

        public static string HalfArrow => GetString("HalfArrow");

        public static string HeightFromLevelMark => GetString("HeightFromLevelMark");

        public static string Hidden => GetString("Hidden");

        public static string HideBackground => GetString("HideBackground");

        public static string IFCModelAggregatingProducts => GetString("IFCModelAggregatingProducts");

        public static string ImportedComponents => GetString("ImportedComponents");

        public static string ImposedCondition => GetString("ImposedCondition");

        public static string IncludeInSpecification => GetString("IncludeInSpecification");

        public static string Index => GetString("Index");

        public static string Leader => GetString("Leader");

        public static string LeaderBackText => GetString("LeaderBackText");

        public static string LeaderDenominatorText => GetString("LeaderDenominatorText");

        public static string LeaderDisplayMode => GetString("LeaderDisplayMode");

        public static string LeaderDoesNotFollowObject => GetString("LeaderDoesNotFollowObject");

        public static string LeaderExtensionLineFollowsObject => GetString("LeaderExtensionLineFollowsObject");

        public static string LeaderExtensionLinePosition => GetString("LeaderExtensionLinePosition");

        public static string LeaderFrontText => GetString("LeaderFrontText");

        public static string LeaderHasDividingLine => GetString("LeaderHasDividingLine");

        public static string LeaderId => GetString("LeaderId");

        public static string LeaderNumeratorText => GetString("LeaderNumeratorText");

        public static string LeaderPosition => GetString("LeaderPosition");

        public static string LeaderPositionBindingKind => GetString("LeaderPositionBindingKind");

        public static string LeaderPositionHeight => GetString("LeaderPositionHeight");

        public static string LeaderTemplates => GetString("LeaderTemplates");

        public static string Left => GetString("Left");

        public static string Level => GetString("Level");

        public static string LevelElevationMark => GetString("LevelElevationMark");

        public static string LevelLeader => GetString("LevelLeader");

        public static string LevelName => GetString("LevelName");

        public static string LevelNumber => GetString("LevelNumber");

        public static string Line => GetString("Line");

        public static string MatchConnectionPoints => GetString("MatchConnectionPoints");

        public static string MatchObjectDimensions => GetString("MatchObjectDimensions");

        public static string MiddleLeft => GetString("MiddleLeft");

        public static string MiddleRight => GetString("MiddleRight");

        public static string MultilineLeader => GetString("MultilineLeader");

        public static string MultilineLeaderAttachmentPoint => GetString("MultilineLeaderAttachmentPoint");

        public static string MultilineLeaderHasLedges => GetString("MultilineLeaderHasLedges");

        public static string MultilineLeaderText => GetString("MultilineLeaderText");

        public static string None => GetString("None");

        public static string OpenArrow => GetString("OpenArrow");

        public static string ParametricGraphic => GetString("ParametricGraphic");

        public static string ProductInstanceUserDefinedLayer => GetString("ProductInstanceUserDefinedLayer");

        public static string Products => GetString("Products");

        public static string Repeater => GetString("Repeater");

        public static string ResizeMode => GetString("ResizeMode");

        public static string Right => GetString("Right");

        public static string SelectedFamilyId => GetString("SelectedFamilyId");

        public static string SerialNumber => GetString("SerialNumber");

        public static string Serif => GetString("Serif");

        public static string SlopeLeader => GetString("SlopeLeader");

        public static string SlopeLeaderText => GetString("SlopeLeaderText");

        public static string Sorting => GetString("Sorting");

        public static string SpecificationOrder => GetString("SpecificationOrder");

        public static string StaticGraphic => GetString("StaticGraphic");

        public static string Systems => GetString("Systems");

        public static string TableViewsProfiles => GetString("TableViewsProfiles");

        public static string Template => GetString("Template");

        public static string TextOnly => GetString("TextOnly");

        public static string TopCenter => GetString("TopCenter");

        public static string TopLeft => GetString("TopLeft");

        public static string TopRight => GetString("TopRight");

        public static string TrashCan => GetString("TrashCan");

        public static string ViewParameters => GetString("ViewParameters");

        public static string VisibleLevels => GetString("VisibleLevels");

        public static string WholeLeader => GetString("WholeLeader");

        public static string WholeLeaderFollowsObject => GetString("WholeLeaderFollowsObject");
    }
}

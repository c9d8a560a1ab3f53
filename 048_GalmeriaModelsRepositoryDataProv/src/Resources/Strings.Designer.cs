namespace Galmeria.ModelsRepository.DataProvider.Resources {
    using System;


    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    ///   The members used as attribute arguments (LocalizeEnumMember with LocalizeMode.Value) are constants.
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Galmeria.ModelsRepository.DataProvider.Resources.Strings", typeof(Strings).Assembly);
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

        public static string AbsenceFamilyLocation => GetString("AbsenceFamilyLocation");

        public const string AddParametricGraphic = "Add parametric graphic";

        public const string AddingConnectionPoint = "Adding connection point";

        public const string AddingFamily = "Adding family";

        public const string AddingGraphicObject = "Adding graphic object";

        public const string AddingGraphicalLayout = "Adding graphical layout";

        public const string AddingLevel = "Adding level";

        public const string AddingModelFromIFC = "Adding model from IFC";

        public const string AddingNewBuilding = "Adding new building";

        public const string AddingNewPointToRoom = "Adding new point to room";

        public const string AddingNewProductFromTemplate = "Adding new product from template";

        public const string AddingNewProductInstance = "Adding new product instance";

        public const string AddingNewRoom = "Adding new room";

        public const string AddingProduct = "Adding product";

        public const string AddingProductCopy = "Adding product copy";

        public const string AddingPropertyToCustomOption = "Adding property to custom option";

        public const string AddingSpecification = "Adding specification";

        public const string AddingTableView = "Adding table view";

        public const string AddingView = "Adding view";

        public const string AddingViewCopy = "Adding view copy";

        public static string Angle => GetString("Angle");

        public const string ApplyDwgViewTemplate = "Apply dwg view template";

        public static string Area => GetString("Area");

        public const string AssignGraphicSymbolsByTemplate = "Assign graphic symbols by template";

        public const string AssignLeadersByTemplate = "Assign leaders by template";

        public static string Bool => GetString("Bool");

        public static string BoundingBox3D => GetString("BoundingBox3D");

        public const string BuildingOfProjection = "Building of projection";

        public static string ByteArray => GetString("ByteArray");

        public static string CalendarTimeInterval => GetString("CalendarTimeInterval");

        public const string ChangeInstanceProperty = "Change instance property";

        public const string ChangingConnectionPoint = "Changing connection point";

        public const string Checkout = "Checkout";

        public static string Color => GetString("Color");

        public const string Commit = "Commit";

        public static string ComparisonOperator => GetString("ComparisonOperator");

        public const string ComponentExport = "Component export";

        public const string ComponentImport = "Component import";

        public static string ConstantValueOf(object arg0) {
            return string.Format(resourceCulture, GetString("ConstantValueOf"), arg0);
        }

        public const string ConvertConnectionPoints = "Convert connection points";

        public const string ConvertGraphics = "Convert graphics";

        public const string ConvertLeaderTemplates = "Convert leader templates";

        public const string ConvertVentilationSystemEnter = "Convert ventilation system enter";

        public const string CreatingCustomOption = "Creating custom option";

        public static string Current => GetString("Current");

        public const string CustomOptionImport = "Custom option import";

        public static string DataReferenceCollectionFieldId => GetString("DataReferenceCollectionFieldId");

        public static string DataReferenceFieldId => GetString("DataReferenceFieldId");

        public static string DataValueFieldId => GetString("DataValueFieldId");

        public static string DelegatedValueOf(object arg0) {
            return string.Format(resourceCulture, GetString("DelegatedValueOf"), arg0);
        }

        public static string DictionaryOf(object arg0, object arg1) {
            return string.Format(resourceCulture, GetString("DictionaryOf"), arg0, arg1);
        }

        public static string Distance => GetString("Distance");

        public const string DoNotAssignGraphicSymbolsByTemplate = "Do not assign graphic symbols by template";

        public const string DoNotAssignLeadersByTemplate = "Do not assign leaders by template";

        public static string Double => GetString("Double");

        public static string DwgViewTemplatePropertyFilterCondition => GetString("DwgViewTemplatePropertyFilterCondition");

        public const string EditingGraphicObject = "Editing graphic object";

        public const string EditingPipe = "Editing pipe";

        public static string ElementHighlightingMode => GetString("ElementHighlightingMode");

        public static string Enum => GetString("Enum");

        public static string FamilyFieldIdentifier => GetString("FamilyFieldIdentifier");

        public static string FamilyId => GetString("FamilyId");

        public static string FamilyLocation => GetString("FamilyLocation");

        public static string FilePath => GetString("FilePath");

        public const string FillCrossSectionArea = "Fill cross section area";

        public static string FormulaValueOf(object arg0) {
            return string.Format(resourceCulture, GetString("FormulaValueOf"), arg0);
        }

        public static string FractionOfWhole => GetString("FractionOfWhole");

        public static string GraphicSymbolPath => GetString("GraphicSymbolPath");

        public static string Guid => GetString("Guid");

        public const string ImportConnectionPointsFromParametricGraphic = "Import connection points from parametric graphic";

        public const string ImportObjectsFromExternalRepository = "Import objects from external repository";

        public static string IncutPoint => GetString("IncutPoint");

        public static string IndirectFormulaValueOf(object arg0) {
            return string.Format(resourceCulture, GetString("IndirectFormulaValueOf"), arg0);
        }

        public static string InstanceId => GetString("InstanceId");

        public static string Int => GetString("Int");

        public const string IsolatingLevel = "Isolating level";

        public static string Kilogram => GetString("Kilogram");

        public static string KilogramPerMeter => GetString("KilogramPerMeter");

        public static string Length => GetString("Length");

        public static string LinearWeight => GetString("LinearWeight");

        public static string ListOf(object arg0) {
            return string.Format(resourceCulture, GetString("ListOf"), arg0);
        }

        public static string Luminance => GetString("Luminance");

        public static string LuminousFlux => GetString("LuminousFlux");

        public static string Mass => GetString("Mass");

        public static string Matrix3D => GetString("Matrix3D");

        public static string Mesh => GetString("Mesh");

        public static string Meter => GetString("Meter");

        public static string Money => GetString("Money");

        public static string Multiline => GetString("Multiline");

        public static string NestedFamilyFieldIdentifier => GetString("NestedFamilyFieldIdentifier");

        public static string NonNegativeScalar => GetString("NonNegativeScalar");

        public static string NullableDateTime => GetString("NullableDateTime");

        public const string ObjectCloning = "Object cloning";

        public const string ObjectErasing = "Object erasing";

        public const string ObjectGripping = "Object gripping";

        public const string ObjectMoving = "Object moving";

        public const string ObjectSpaceAdjusting = "Object space adjusting";

        public static string Pascal => GetString("Pascal");

        public static string Position2D => GetString("Position2D");

        public static string Position3D => GetString("Position3D");

        public static string PositiveScalar => GetString("PositiveScalar");

        public static string Power => GetString("Power");

        public static string Pressure => GetString("Pressure");

        public static string PrincipalAngle => GetString("PrincipalAngle");

        public const string ProductDeprecating = "Product deprecating";

        public const string ProductsRestoring = "Products restoring";

        public static string Profile => GetString("Profile");

        public static string Radian => GetString("Radian");

        public const string RemovingFamily = "Removing family";

        public const string RemovingPointFromRoom = "Removing point from room";

        public const string RemovingPropertyFromCustomOption = "Removing property from custom option";

        public const string RemovingSpecification = "Removing specification";

        public const string RemovingTableView = "Removing table view";

        public const string RemovingView = "Removing view";

        public const string RenamingBranch = "Renaming branch";

        public const string ReplaceParametricGraphic = "Replace parametric graphic";

        public static string RepositoryObjectId => GetString("RepositoryObjectId");

        public const string ResetInstancesLayer = "Reset instances layer";

        public static string Resistance => GetString("Resistance");

        public const string ReversingConnectionPointNormal = "Reversing connection point normal";

        public const string RoutingPipe = "Routing pipe";

        public const string SetInstancesLayer = "Set instances layer";

        public static string SetOf(object arg0) {
            return string.Format(resourceCulture, GetString("SetOf"), arg0);
        }

        public const string SetProductPropertiesOrder = "Set product properties order";

        public const string SetSpecificationOrder = "Set specification order";

        public const string SetSystem = "Set system";

        public const string SetTransparentInstanceToView = "Set transparent instance to view";

        public const string SettingPipeSegmentReference = "Setting pipe segment reference";

        public const string ShowingAllLevels = "Showing all levels";

        public static string SpaceVector => GetString("SpaceVector");

        public static string Speed => GetString("Speed");

        public static string SpeedColorPair => GetString("SpeedColorPair");

        public static string SpeedPressurePair => GetString("SpeedPressurePair");

        public const string SpheresIncreasing = "Spheres increasing";

        public const string SpheresRemoving = "Spheres removing";

        public static string SquareMeter => GetString("SquareMeter");

        public static string String => GetString("String");

        public const string Strip = "Strip";

        public static string SurfaceIncutPoints => GetString("SurfaceIncutPoints");

        public static string TaggedCrossSectionArea => GetString("TaggedCrossSectionArea");
        public static string ParametricGraphicState => GetString("ParametricGraphicState");

        public static string Temperature => GetString("Temperature");

        public static string Time => GetString("Time");

        public const string Transaction = "Transaction";

        public const string TransactionsMerging = "Transactions merging";

        public static string TypeDefinitionId => GetString("TypeDefinitionId");

        public static string TypedObject => GetString("TypedObject");

        public static string UInt => GetString("UInt");

        public const string UpdatingCustomOption = "Updating custom option";

        public const string UpdatingDwgViewTemplate = "Updating dwg view template";

        public const string UpdatingLinearVolume = "Updating linear volume";

        public const string UpdatingPropertyInCustomOption = "Updating property in custom option";

        public const string UpdatingTableViewProfile = "Updating table view profile";

        public static string Url => GetString("Url");

        public static string Vector3 => GetString("Vector3");

        public static string Voltage => GetString("Voltage");

        public static string VolumetricFlow => GetString("VolumetricFlow");

        public static string VolumetricFlowPressurePair => GetString("VolumetricFlowPressurePair");

        public static string WireResistivity => GetString("WireResistivity");
    }
}

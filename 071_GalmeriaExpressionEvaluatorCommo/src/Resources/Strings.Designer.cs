namespace Galmeria.ExpressionEvaluator.CommonFunctions.Resources {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Strings() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Galmeria.ExpressionEvaluator.CommonFunctions.Resources.Strings", typeof(Strings).Assembly);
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
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Returns the absolute value of a number.
        /// </summary>
        public static string AbsDescription {
            get {
                return ResourceManager.GetString("AbsDescription", resourceCulture) ?? throw new NullReferenceException("Resource string AbsDescription is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Returns the arc cosine of a value, as an angle.
        /// </summary>
        public static string AcosFunctionDescription {
            get {
                return ResourceManager.GetString("AcosFunctionDescription", resourceCulture) ?? throw new NullReferenceException("Resource string AcosFunctionDescription is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Returns the cosine of an angle.
        /// </summary>
        public static string AngleCosFunctionDescription {
            get {
                return ResourceManager.GetString("AngleCosFunctionDescription", resourceCulture) ?? throw new NullReferenceException("Resource string AngleCosFunctionDescription is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Returns the angle between two vectors.
        /// </summary>
        public static string AngleDescription {
            get {
                return ResourceManager.GetString("AngleDescription", resourceCulture) ?? throw new NullReferenceException("Resource string AngleDescription is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Returns the sine of an angle.
        /// </summary>
        public static string AngleSinFunctionDescription {
            get {
                return ResourceManager.GetString("AngleSinFunctionDescription", resourceCulture) ?? throw new NullReferenceException("Resource string AngleSinFunctionDescription is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Returns the tangent of an angle.
        /// </summary>
        public static string AngleTanFunctionDescription {
            get {
                return ResourceManager.GetString("AngleTanFunctionDescription", resourceCulture) ?? throw new NullReferenceException("Resource string AngleTanFunctionDescription is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Returns an area from a value in square meters.
        /// </summary>
        public static string AreaDescription {
            get {
                return ResourceManager.GetString("AreaDescription", resourceCulture) ?? throw new NullReferenceException("Resource string AreaDescription is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Returns the arc sine of a value, as an angle.
        /// </summary>
        public static string AsinFunctionDescription {
            get {
                return ResourceManager.GetString("AsinFunctionDescription", resourceCulture) ?? throw new NullReferenceException("Resource string AsinFunctionDescription is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Returns the arc tangent of a value, as an angle.
        /// </summary>
        public static string AtanFunctionDescription {
            get {
                return ResourceManager.GetString("AtanFunctionDescription", resourceCulture) ?? throw new NullReferenceException("Resource string AtanFunctionDescription is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Returns the length of an axis.
        /// </summary>
        public static string AxisLenghtDescription {
            get {
                return ResourceManager.GetString("AxisLenghtDescription", resourceCulture) ?? throw new NullReferenceException("Resource string AxisLenghtDescription is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Max: {max}; min: {min}
        /// </summary>
        public static string BoundingBoxDescription(object max, object min) {
            global::Guard.ThrowIf.Argument.IsNull(max, "max");
            global::Guard.ThrowIf.Argument.IsNull(min, "min");
            string resourceFormat = ResourceManager.GetString("BoundingBoxDescription", resourceCulture) ?? throw new NullReferenceException("Resource string BoundingBoxDescription is null");
            var parameterIndexesMap = new global::System.Collections.Generic.Dictionary<string, int> { { "max", 0 }, { "min", 1 } };
            return string.Format(global::Galmeria.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceFormat, parameterIndexesMap), max, min);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Returns the elevation mark of a level.
        /// </summary>
        public static string CalculateLevelElevationMarkDescription {
            get {
                return ResourceManager.GetString("CalculateLevelElevationMarkDescription", resourceCulture) ?? throw new NullReferenceException("Resource string CalculateLevelElevationMarkDescription is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Returns the smallest integer that is greater than or equal to a number.
        /// </summary>
        public static string CeilDescription {
            get {
                return ResourceManager.GetString("CeilDescription", resourceCulture) ?? throw new NullReferenceException("Resource string CeilDescription is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Returns the sorting priority of a set of enumeration values.
        /// </summary>
        public static string CollectionToSortingPriorityDescription {
            get {
                return ResourceManager.GetString("CollectionToSortingPriorityDescription", resourceCulture) ?? throw new NullReferenceException("Resource string CollectionToSortingPriorityDescription is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Converts each item of the list to a string and joins them with the separator.{itemDescription}
        /// </summary>
        public static string CollectionToStringFunction(object itemDescription) {
            global::Guard.ThrowIf.Argument.IsNull(itemDescription, "itemDescription");
            string resourceFormat = ResourceManager.GetString("CollectionToStringFunction", resourceCulture) ?? throw new NullReferenceException("Resource string CollectionToStringFunction is null");
            var parameterIndexesMap = new global::System.Collections.Generic.Dictionary<string, int> { { "itemDescription", 0 } };
            return string.Format(global::Galmeria.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceFormat, parameterIndexesMap), itemDescription);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to R: {red}, G: {green}, B: {blue}, A: {alpha}, by layer: {byLayerText}
        /// </summary>
        public static string ColorDescription(object alpha, object blue, object byLayerText, object green, object red) {
            global::Guard.ThrowIf.Argument.IsNull(alpha, "alpha");
            global::Guard.ThrowIf.Argument.IsNull(blue, "blue");
            global::Guard.ThrowIf.Argument.IsNull(byLayerText, "byLayerText");
            global::Guard.ThrowIf.Argument.IsNull(green, "green");
            global::Guard.ThrowIf.Argument.IsNull(red, "red");
            string resourceFormat = ResourceManager.GetString("ColorDescription", resourceCulture) ?? throw new NullReferenceException("Resource string ColorDescription is null");
            var parameterIndexesMap = new global::System.Collections.Generic.Dictionary<string, int> { { "alpha", 0 }, { "blue", 1 }, { "byLayerText", 2 }, { "green", 3 }, { "red", 4 } };
            return string.Format(global::Galmeria.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceFormat, parameterIndexesMap), alpha, blue, byLayerText, green, red);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Returns the cross product of two vectors.
        /// </summary>
        public static string CrossProductDescription {
            get {
                return ResourceManager.GetString("CrossProductDescription", resourceCulture) ?? throw new NullReferenceException("Resource string CrossProductDescription is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Returns an angle from a value in degrees.
        /// </summary>
        public static string DegreeDescription {
            get {
                return ResourceManager.GetString("DegreeDescription", resourceCulture) ?? throw new NullReferenceException("Resource string DegreeDescription is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Returns the distance between two positions.
        /// </summary>
        public static string DistanceDescription {
            get {
                return ResourceManager.GetString("DistanceDescription", resourceCulture) ?? throw new NullReferenceException("Resource string DistanceDescription is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Converts a text to a number; the decimal separator is a point.
        /// </summary>
        public static string DoubleParseDescription {
            get {
                return ResourceManager.GetString("DoubleParseDescription", resourceCulture) ?? throw new NullReferenceException("Resource string DoubleParseDescription is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Converts a set of enumeration values to a string, joined by a separator.
        /// </summary>
        public static string EnumCollectionToStringFunction {
            get {
                return ResourceManager.GetString("EnumCollectionToStringFunction", resourceCulture) ?? throw new NullReferenceException("Resource string EnumCollectionToStringFunction is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Converts an enumeration value to its display text.
        /// </summary>
        public static string EnumToStringDescription {
            get {
                return ResourceManager.GetString("EnumToStringDescription", resourceCulture) ?? throw new NullReferenceException("Resource string EnumToStringDescription is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Returns e raised to the given power.
        /// </summary>
        public static string ExpFunctionDescription {
            get {
                return ResourceManager.GetString("ExpFunctionDescription", resourceCulture) ?? throw new NullReferenceException("Resource string ExpFunctionDescription is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Returns the largest integer that is less than or equal to a number.
        /// </summary>
        public static string FloorDescription {
            get {
                return ResourceManager.GetString("FloorDescription", resourceCulture) ?? throw new NullReferenceException("Resource string FloorDescription is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Returns the height of the connection point with the given name.
        /// </summary>
        public static string GetConnectionPointHeight {
            get {
                return ResourceManager.GetString("GetConnectionPointHeight", resourceCulture) ?? throw new NullReferenceException("Resource string GetConnectionPointHeight is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Returns the profile of the connection point with the given name.
        /// </summary>
        public static string GetConnectionPointProfile {
            get {
                return ResourceManager.GetString("GetConnectionPointProfile", resourceCulture) ?? throw new NullReferenceException("Resource string GetConnectionPointProfile is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Returns the transformation of the connection point with the given name.
        /// </summary>
        public static string GetConnectionPointTransformation {
            get {
                return ResourceManager.GetString("GetConnectionPointTransformation", resourceCulture) ?? throw new NullReferenceException("Resource string GetConnectionPointTransformation is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Returns the width of the connection point with the given name.
        /// </summary>
        public static string GetConnectionPointWidth {
            get {
                return ResourceManager.GetString("GetConnectionPointWidth", resourceCulture) ?? throw new NullReferenceException("Resource string GetConnectionPointWidth is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Returns the surface area of a graphic state.
        /// </summary>
        public static string GetSurfaceArea {
            get {
                return ResourceManager.GetString("GetSurfaceArea", resourceCulture) ?? throw new NullReferenceException("Resource string GetSurfaceArea is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Returns the translation of a transformation.
        /// </summary>
        public static string GetTranslationDescription {
            get {
                return ResourceManager.GetString("GetTranslationDescription", resourceCulture) ?? throw new NullReferenceException("Resource string GetTranslationDescription is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Returns the Z axis of a transformation.
        /// </summary>
        public static string GetZAxisDescription {
            get {
                return ResourceManager.GetString("GetZAxisDescription", resourceCulture) ?? throw new NullReferenceException("Resource string GetZAxisDescription is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Returns a mass from a value in grams.
        /// </summary>
        public static string GramDescription {
            get {
                return ResourceManager.GetString("GramDescription", resourceCulture) ?? throw new NullReferenceException("Resource string GramDescription is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Returns a linear weight from a value in grams per meter.
        /// </summary>
        public static string GramPerMeterDescription {
            get {
                return ResourceManager.GetString("GramPerMeterDescription", resourceCulture) ?? throw new NullReferenceException("Resource string GramPerMeterDescription is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Returns the height mark relative to a level.
        /// </summary>
        public static string HeightFromLevelMarkDescription {
            get {
                return ResourceManager.GetString("HeightFromLevelMarkDescription", resourceCulture) ?? throw new NullReferenceException("Resource string HeightFromLevelMarkDescription is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Returns the height mark relative to the zero mark.
        /// </summary>
        public static string HeightFromZeroMarkDescription {
            get {
                return ResourceManager.GetString("HeightFromZeroMarkDescription", resourceCulture) ?? throw new NullReferenceException("Resource string HeightFromZeroMarkDescription is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Returns the intersection point of two non-parallel rays on a plane.
        /// </summary>
        public static string IntersectionForTwoNotParallelRaysOnPlaneDescription {
            get {
                return ResourceManager.GetString("IntersectionForTwoNotParallelRaysOnPlaneDescription", resourceCulture) ?? throw new NullReferenceException("Resource string IntersectionForTwoNotParallelRaysOnPlaneDescription is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Returns how many intervals of the given length cover a distance.
        /// </summary>
        public static string IntervalsCountDescription {
            get {
                return ResourceManager.GetString("IntervalsCountDescription", resourceCulture) ?? throw new NullReferenceException("Resource string IntervalsCountDescription is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Returns the inverse of a transformation.
        /// </summary>
        public static string InverseTransformationDescription {
            get {
                return ResourceManager.GetString("InverseTransformationDescription", resourceCulture) ?? throw new NullReferenceException("Resource string InverseTransformationDescription is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Returns a mass from a value in kilograms.
        /// </summary>
        public static string KilogramDescription {
            get {
                return ResourceManager.GetString("KilogramDescription", resourceCulture) ?? throw new NullReferenceException("Resource string KilogramDescription is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Returns a linear weight from a value in kilograms per meter.
        /// </summary>
        public static string KilogramPerMeterDescription {
            get {
                return ResourceManager.GetString("KilogramPerMeterDescription", resourceCulture) ?? throw new NullReferenceException("Resource string KilogramPerMeterDescription is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Returns the natural logarithm of a number.
        /// </summary>
        public static string LnFunctionDescription {
            get {
                return ResourceManager.GetString("LnFunctionDescription", resourceCulture) ?? throw new NullReferenceException("Resource string LnFunctionDescription is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Returns the base 10 logarithm of a number.
        /// </summary>
        public static string LogFunctionDescription {
            get {
                return ResourceManager.GetString("LogFunctionDescription", resourceCulture) ?? throw new NullReferenceException("Resource string LogFunctionDescription is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Returns the greater of two values.
        /// </summary>
        public static string MaximumDescription {
            get {
                return ResourceManager.GetString("MaximumDescription", resourceCulture) ?? throw new NullReferenceException("Resource string MaximumDescription is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Returns a length from a value in meters.
        /// </summary>
        public static string MeterDescription {
            get {
                return ResourceManager.GetString("MeterDescription", resourceCulture) ?? throw new NullReferenceException("Resource string MeterDescription is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Returns the point halfway between two positions.
        /// </summary>
        public static string MidPointDescription {
            get {
                return ResourceManager.GetString("MidPointDescription", resourceCulture) ?? throw new NullReferenceException("Resource string MidPointDescription is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Returns a length from a value in millimeters.
        /// </summary>
        public static string MillimeterDescription {
            get {
                return ResourceManager.GetString("MillimeterDescription", resourceCulture) ?? throw new NullReferenceException("Resource string MillimeterDescription is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Returns the smaller of two values.
        /// </summary>
        public static string MinimumDescription {
            get {
                return ResourceManager.GetString("MinimumDescription", resourceCulture) ?? throw new NullReferenceException("Resource string MinimumDescription is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Returns the point at the given distance from a point along a direction.
        /// </summary>
        public static string MovePointAlongLineDescription {
            get {
                return ResourceManager.GetString("MovePointAlongLineDescription", resourceCulture) ?? throw new NullReferenceException("Resource string MovePointAlongLineDescription is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Converts a multiline text to a single line.
        /// </summary>
        public static string MultilineStringToStringFunction {
            get {
                return ResourceManager.GetString("MultilineStringToStringFunction", resourceCulture) ?? throw new NullReferenceException("Resource string MultilineStringToStringFunction is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Converts a multiline text to a single line, joining the lines with a separator.
        /// </summary>
        public static string MultilineStringToStringFunctionWithSeparator {
            get {
                return ResourceManager.GetString("MultilineStringToStringFunctionWithSeparator", resourceCulture) ?? throw new NullReferenceException("Resource string MultilineStringToStringFunctionWithSeparator is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Returns the point of a line nearest to a point; the line passes through a start point along a direction.
        /// </summary>
        public static string NearestPointAtLine {
            get {
                return ResourceManager.GetString("NearestPointAtLine", resourceCulture) ?? throw new NullReferenceException("Resource string NearestPointAtLine is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No
        /// </summary>
        public static string No {
            get {
                return ResourceManager.GetString("No", resourceCulture) ?? throw new NullReferenceException("Resource string No is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Returns the vector of unit length in the direction of a vector.
        /// </summary>
        public static string NormalizeDescription {
            get {
                return ResourceManager.GetString("NormalizeDescription", resourceCulture) ?? throw new NullReferenceException("Resource string NormalizeDescription is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Object reference
        /// </summary>
        public static string ObjectReference {
            get {
                return ResourceManager.GetString("ObjectReference", resourceCulture) ?? throw new NullReferenceException("Resource string ObjectReference is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Returns the perimeter of a profile.
        /// </summary>
        public static string PerimeterDescription {
            get {
                return ResourceManager.GetString("PerimeterDescription", resourceCulture) ?? throw new NullReferenceException("Resource string PerimeterDescription is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Returns the number pi.
        /// </summary>
        public static string PiFunctionDescription {
            get {
                return ResourceManager.GetString("PiFunctionDescription", resourceCulture) ?? throw new NullReferenceException("Resource string PiFunctionDescription is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Returns a 2D position from its coordinates.
        /// </summary>
        public static string Position2DDescription {
            get {
                return ResourceManager.GetString("Position2DDescription", resourceCulture) ?? throw new NullReferenceException("Resource string Position2DDescription is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Returns a 3D position from its coordinates.
        /// </summary>
        public static string Position3DDescription {
            get {
                return ResourceManager.GetString("Position3DDescription", resourceCulture) ?? throw new NullReferenceException("Resource string Position3DDescription is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Returns the position and rotation at a distance along an axis.
        /// </summary>
        public static string PositionOnAxisDescription {
            get {
                return ResourceManager.GetString("PositionOnAxisDescription", resourceCulture) ?? throw new NullReferenceException("Resource string PositionOnAxisDescription is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Converts an angle to a principal angle, trimming it into range.
        /// </summary>
        public static string PrincipalAngleWithTrimConversionStrategyDescription {
            get {
                return ResourceManager.GetString("PrincipalAngleWithTrimConversionStrategyDescription", resourceCulture) ?? throw new NullReferenceException("Resource string PrincipalAngleWithTrimConversionStrategyDescription is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Returns the projection of a transformation onto the XOY plane.
        /// </summary>
        public static string ProjectOnXOYDescription {
            get {
                return ResourceManager.GetString("ProjectOnXOYDescription", resourceCulture) ?? throw new NullReferenceException("Resource string ProjectOnXOYDescription is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Returns an angle from a value in radians.
        /// </summary>
        public static string RadianDescription {
            get {
                return ResourceManager.GetString("RadianDescription", resourceCulture) ?? throw new NullReferenceException("Resource string RadianDescription is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Returns the transformation turned by 180 degrees around its X axis, reversing its Z direction.
        /// </summary>
        public static string ReverseZDirectionAroundXDescription {
            get {
                return ResourceManager.GetString("ReverseZDirectionAroundXDescription", resourceCulture) ?? throw new NullReferenceException("Resource string ReverseZDirectionAroundXDescription is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Returns the transformation rotated by half pi around the Z axis.
        /// </summary>
        public static string RotateOnHalfPiAroundZAxisDescription {
            get {
                return ResourceManager.GetString("RotateOnHalfPiAroundZAxisDescription", resourceCulture) ?? throw new NullReferenceException("Resource string RotateOnHalfPiAroundZAxisDescription is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Returns the transformation rotated by pi around the Y axis.
        /// </summary>
        public static string RotateOnPiAroundYAxisDescription {
            get {
                return ResourceManager.GetString("RotateOnPiAroundYAxisDescription", resourceCulture) ?? throw new NullReferenceException("Resource string RotateOnPiAroundYAxisDescription is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rounds a number to the nearest integer.
        /// </summary>
        public static string RoundDescription {
            get {
                return ResourceManager.GetString("RoundDescription", resourceCulture) ?? throw new NullReferenceException("Resource string RoundDescription is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Returns how many elements fit along a length at the given spacing; a last element without room for its segment is left out.
        /// </summary>
        public static string RoundPointElementCountDescription {
            get {
                return ResourceManager.GetString("RoundPointElementCountDescription", resourceCulture) ?? throw new NullReferenceException("Resource string RoundPointElementCountDescription is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Returns the sequence number of the object.
        /// </summary>
        public static string SequenceNumberFunction {
            get {
                return ResourceManager.GetString("SequenceNumberFunction", resourceCulture) ?? throw new NullReferenceException("Resource string SequenceNumberFunction is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Returns the square root of a number.
        /// </summary>
        public static string SqrtFunctionDescription {
            get {
                return ResourceManager.GetString("SqrtFunctionDescription", resourceCulture) ?? throw new NullReferenceException("Resource string SqrtFunctionDescription is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Returns the text with its first letter in upper case.
        /// </summary>
        public static string StringFirstLetterToUpperDescription {
            get {
                return ResourceManager.GetString("StringFirstLetterToUpperDescription", resourceCulture) ?? throw new NullReferenceException("Resource string StringFirstLetterToUpperDescription is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Joins texts into one.
        /// </summary>
        public static string StringJoinDescription {
            get {
                return ResourceManager.GetString("StringJoinDescription", resourceCulture) ?? throw new NullReferenceException("Resource string StringJoinDescription is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Replaces every occurrence of a substring in a text.
        /// </summary>
        public static string StringReplaceDescription {
            get {
                return ResourceManager.GetString("StringReplaceDescription", resourceCulture) ?? throw new NullReferenceException("Resource string StringReplaceDescription is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Returns the text in lower case.
        /// </summary>
        public static string StringToLowerDescription {
            get {
                return ResourceManager.GetString("StringToLowerDescription", resourceCulture) ?? throw new NullReferenceException("Resource string StringToLowerDescription is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Returns the text in upper case.
        /// </summary>
        public static string StringToUpperDescription {
            get {
                return ResourceManager.GetString("StringToUpperDescription", resourceCulture) ?? throw new NullReferenceException("Resource string StringToUpperDescription is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Returns the part of an axis between two distances along it.
        /// </summary>
        public static string SubAxisDescription {
            get {
                return ResourceManager.GetString("SubAxisDescription", resourceCulture) ?? throw new NullReferenceException("Resource string SubAxisDescription is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Converts the value to a number in the given unit ({units}).
        /// </summary>
        public static string ToFloatWithParameterDescription(object units) {
            global::Guard.ThrowIf.Argument.IsNull(units, "units");
            string resourceFormat = ResourceManager.GetString("ToFloatWithParameterDescription", resourceCulture) ?? throw new NullReferenceException("Resource string ToFloatWithParameterDescription is null");
            var parameterIndexesMap = new global::System.Collections.Generic.Dictionary<string, int> { { "units", 0 } };
            return string.Format(global::Galmeria.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceFormat, parameterIndexesMap), units);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Converts the value to a number in the given units ({firstUnits}; {secondUnits}).
        /// </summary>
        public static string ToFloatWithTwoParametersDescription(object firstUnits, object secondUnits) {
            global::Guard.ThrowIf.Argument.IsNull(firstUnits, "firstUnits");
            global::Guard.ThrowIf.Argument.IsNull(secondUnits, "secondUnits");
            string resourceFormat = ResourceManager.GetString("ToFloatWithTwoParametersDescription", resourceCulture) ?? throw new NullReferenceException("Resource string ToFloatWithTwoParametersDescription is null");
            var parameterIndexesMap = new global::System.Collections.Generic.Dictionary<string, int> { { "firstUnits", 0 }, { "secondUnits", 1 } };
            return string.Format(global::Galmeria.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceFormat, parameterIndexesMap), firstUnits, secondUnits);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Returns the sorting priority of an enumeration value.
        /// </summary>
        public static string ToSortingPriorityDescription {
            get {
                return ResourceManager.GetString("ToSortingPriorityDescription", resourceCulture) ?? throw new NullReferenceException("Resource string ToSortingPriorityDescription is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Converts the value to a string.
        /// </summary>
        public static string ToStringDescription {
            get {
                return ResourceManager.GetString("ToStringDescription", resourceCulture) ?? throw new NullReferenceException("Resource string ToStringDescription is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Converts the value to a string. Unit: {units}.
        /// </summary>
        public static string ToStringWithParameterDescription(object units) {
            global::Guard.ThrowIf.Argument.IsNull(units, "units");
            string resourceFormat = ResourceManager.GetString("ToStringWithParameterDescription", resourceCulture) ?? throw new NullReferenceException("Resource string ToStringWithParameterDescription is null");
            var parameterIndexesMap = new global::System.Collections.Generic.Dictionary<string, int> { { "units", 0 } };
            return string.Format(global::Galmeria.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceFormat, parameterIndexesMap), units);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Converts the value to a string. Units: {firstUnits}; {secondUnits}; {thirdUnits}.
        /// </summary>
        public static string ToStringWithThreeParametersDescription(object firstUnits, object secondUnits, object thirdUnits) {
            global::Guard.ThrowIf.Argument.IsNull(firstUnits, "firstUnits");
            global::Guard.ThrowIf.Argument.IsNull(secondUnits, "secondUnits");
            global::Guard.ThrowIf.Argument.IsNull(thirdUnits, "thirdUnits");
            string resourceFormat = ResourceManager.GetString("ToStringWithThreeParametersDescription", resourceCulture) ?? throw new NullReferenceException("Resource string ToStringWithThreeParametersDescription is null");
            var parameterIndexesMap = new global::System.Collections.Generic.Dictionary<string, int> { { "firstUnits", 0 }, { "secondUnits", 1 }, { "thirdUnits", 2 } };
            return string.Format(global::Galmeria.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceFormat, parameterIndexesMap), firstUnits, secondUnits, thirdUnits);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Converts the value to a string. Units: {firstUnits}; {secondUnits}.
        /// </summary>
        public static string ToStringWithTwoParametersDescription(object firstUnits, object secondUnits) {
            global::Guard.ThrowIf.Argument.IsNull(firstUnits, "firstUnits");
            global::Guard.ThrowIf.Argument.IsNull(secondUnits, "secondUnits");
            string resourceFormat = ResourceManager.GetString("ToStringWithTwoParametersDescription", resourceCulture) ?? throw new NullReferenceException("Resource string ToStringWithTwoParametersDescription is null");
            var parameterIndexesMap = new global::System.Collections.Generic.Dictionary<string, int> { { "firstUnits", 0 }, { "secondUnits", 1 } };
            return string.Format(global::Galmeria.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceFormat, parameterIndexesMap), firstUnits, secondUnits);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to X: {x}, Y: {y}, Z: {z}, α: {alpha}, β: {beta}, γ: {gamma}
        /// </summary>
        public static string Transformation(object x, object alpha, object y, object beta, object z, object gamma) {
            global::Guard.ThrowIf.Argument.IsNull(x, "x");
            global::Guard.ThrowIf.Argument.IsNull(alpha, "alpha");
            global::Guard.ThrowIf.Argument.IsNull(y, "y");
            global::Guard.ThrowIf.Argument.IsNull(beta, "beta");
            global::Guard.ThrowIf.Argument.IsNull(z, "z");
            global::Guard.ThrowIf.Argument.IsNull(gamma, "gamma");
            string resourceFormat = ResourceManager.GetString("Transformation", resourceCulture) ?? throw new NullReferenceException("Resource string Transformation is null");
            var parameterIndexesMap = new global::System.Collections.Generic.Dictionary<string, int> { { "x", 0 }, { "alpha", 1 }, { "y", 2 }, { "beta", 3 }, { "z", 4 }, { "gamma", 5 } };
            return string.Format(global::Galmeria.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceFormat, parameterIndexesMap), x, alpha, y, beta, z, gamma);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Returns a transformation that moves the origin by the given coordinates in meters.
        /// </summary>
        public static string TransformationFromMeter {
            get {
                return ResourceManager.GetString("TransformationFromMeter", resourceCulture) ?? throw new NullReferenceException("Resource string TransformationFromMeter is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Returns a transformation from coordinates in meters and rotation angles around X, Y and Z.
        /// </summary>
        public static string TransformationFromMeterAndRotationDescription {
            get {
                return ResourceManager.GetString("TransformationFromMeterAndRotationDescription", resourceCulture) ?? throw new NullReferenceException("Resource string TransformationFromMeterAndRotationDescription is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Returns a transformation that moves the origin to a position.
        /// </summary>
        public static string TransformationFromPosition {
            get {
                return ResourceManager.GetString("TransformationFromPosition", resourceCulture) ?? throw new NullReferenceException("Resource string TransformationFromPosition is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Returns a transformation from an origin and its X, Y and Z axes.
        /// </summary>
        public static string TransformationFromPositionAndAxesDescription {
            get {
                return ResourceManager.GetString("TransformationFromPositionAndAxesDescription", resourceCulture) ?? throw new NullReferenceException("Resource string TransformationFromPositionAndAxesDescription is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Returns a transformation from a position and rotation angles around X, Y and Z.
        /// </summary>
        public static string TransformationFromPositionAndRotation {
            get {
                return ResourceManager.GetString("TransformationFromPositionAndRotation", resourceCulture) ?? throw new NullReferenceException("Resource string TransformationFromPositionAndRotation is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Returns a transformation from rotation angles around X, Y and Z.
        /// </summary>
        public static string TransformationFromRotation {
            get {
                return ResourceManager.GetString("TransformationFromRotation", resourceCulture) ?? throw new NullReferenceException("Resource string TransformationFromRotation is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Returns the transformation with its origin moved to the zero position.
        /// </summary>
        public static string TranslateToZeroPositionDescription {
            get {
                return ResourceManager.GetString("TranslateToZeroPositionDescription", resourceCulture) ?? throw new NullReferenceException("Resource string TranslateToZeroPositionDescription is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Returns the 2D position of a 3D position, without its Z coordinate.
        /// </summary>
        public static string WithoutZCoordinateDescription {
            get {
                return ResourceManager.GetString("WithoutZCoordinateDescription", resourceCulture) ?? throw new NullReferenceException("Resource string WithoutZCoordinateDescription is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Yes
        /// </summary>
        public static string Yes {
            get {
                return ResourceManager.GetString("Yes", resourceCulture) ?? throw new NullReferenceException("Resource string Yes is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Returns the Z coordinate of a position.
        /// </summary>
        public static string ZCoordinateDescription {
            get {
                return ResourceManager.GetString("ZCoordinateDescription", resourceCulture) ?? throw new NullReferenceException("Resource string ZCoordinateDescription is null");
            }
        }
    }
}

/*
 * Declares an internal sealed attribute with no members that can be placed on classes, structs,
 * enums, constructors, methods, properties, fields, events, interfaces and delegates, and that is
 * excluded from code coverage.
 */
namespace Microsoft.CodeAnalysis;

#nullable disable
[global::System.AttributeUsage(global::System.AttributeTargets.Class | global::System.AttributeTargets.Struct | global::System.AttributeTargets.Enum | global::System.AttributeTargets.Constructor | global::System.AttributeTargets.Method | global::System.AttributeTargets.Property | global::System.AttributeTargets.Field | global::System.AttributeTargets.Event | global::System.AttributeTargets.Interface | global::System.AttributeTargets.Delegate)]
[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
internal sealed class EmbeddedAttribute : global::System.Attribute
{

}
#nullable restore

namespace Microsoft.CodeAnalysis;

/// <summary>Used to mark a type that should be embedded into a different compilation.</summary>
internal sealed class EmbeddedAttribute : global::System.Attribute
{
}

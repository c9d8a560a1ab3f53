#nullable disable
#if !MICROSOFT_CODEANALYSIS_EMBEDDEDATTRIBUTE

namespace Microsoft.CodeAnalysis;

/// <summary>
/// Indicates code is embedded from another assembly. Embedded attributes are internal to that assembly and not visible outside.
/// </summary>
internal sealed class EmbeddedAttribute : System.Attribute
{
}

#endif

/*
 * An empty internal sealed attribute; having no AttributeUsage, it takes the default usage rules.
 */
#nullable enable
using System;

namespace Microsoft.CodeAnalysis;

internal sealed class EmbeddedAttribute : Attribute
{
}

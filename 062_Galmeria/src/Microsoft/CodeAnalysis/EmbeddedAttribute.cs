/*
 * Declares an empty internal marker attribute; applying it adds only its presence.
 */
namespace Microsoft.CodeAnalysis;

using System;

internal sealed class EmbeddedAttribute : Attribute
{
}

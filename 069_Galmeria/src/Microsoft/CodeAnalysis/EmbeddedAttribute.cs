/*
 * Internal marker attribute declared under the Microsoft.CodeAnalysis namespace, with no members.
 */
namespace Microsoft.CodeAnalysis
{
#pragma warning disable CA1050

    internal sealed class EmbeddedAttribute : System.Attribute
    {        
    }

#pragma warning restore CA1050
}

#pragma warning disable 436

namespace Microsoft.CodeAnalysis
{
#if MODIFIERS_PUBLIC
    [global::Microsoft.CodeAnalysis.Embedded]
    public
#else
    internal 
#endif
    sealed class EmbeddedAttribute : System.Attribute
    {
    }
}

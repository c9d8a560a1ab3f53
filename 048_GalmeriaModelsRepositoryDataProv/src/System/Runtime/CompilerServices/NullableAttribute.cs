namespace System.Runtime.CompilerServices;

[AttributeUsage(
    AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event |
    AttributeTargets.GenericParameter | AttributeTargets.ReturnValue | AttributeTargets.Parameter,
    AllowMultiple = false, Inherited = false)]
#if MODIFIERS_PUBLIC
    [global::Microsoft.CodeAnalysis.Embedded]
    public
#else
internal 
#endif
    sealed class NullableAttribute : Attribute
{
    public readonly byte[] NullableFlags;

    public NullableAttribute(byte flag)
    {
        NullableFlags = new byte[] { flag };
    }

    public NullableAttribute(byte[] flags)
    {
        NullableFlags = flags;
    }
}

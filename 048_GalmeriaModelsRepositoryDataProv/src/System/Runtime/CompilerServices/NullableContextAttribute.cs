namespace System.Runtime.CompilerServices;

[AttributeUsage(
    AttributeTargets.Class | AttributeTargets.Delegate | AttributeTargets.Method | AttributeTargets.Interface |
    AttributeTargets.Struct, AllowMultiple = false, Inherited = false)]
#if MODIFIERS_PUBLIC
    [global::Microsoft.CodeAnalysis.Embedded]
    public
#else
internal 
#endif
    sealed class NullableContextAttribute : Attribute
{
    public readonly byte Flag;

    public NullableContextAttribute(byte flag)
    {
        Flag = flag;
    }
}

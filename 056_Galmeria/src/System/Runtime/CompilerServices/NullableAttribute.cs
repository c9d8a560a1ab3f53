namespace System.Runtime.CompilerServices
{
#nullable disable
    // The compiler reads these flags to record nullability of a member's type; one byte covers a
    // whole type, an array gives one entry per nested type.
    [global::System.AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.GenericParameter, AllowMultiple = false, Inherited = false)]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
#nullable restore
    internal sealed partial class NullableAttribute : Attribute
    {
        /// <summary>
        /// Create NullableAttribute instance and pass flag through contructor.
        /// </summary>
        public NullableAttribute(byte flags)
        {
            // A single flag is stored as a one-element array so readers always get an array.
            NullableFlags = new byte[] { flags };
        }

        /// <summary>
        /// Create NullableAttribute instance and pass flags through contructor.
        /// </summary>
        public NullableAttribute(byte[] flags)
        {
            NullableFlags = flags;
        }
    }

#nullable disable
    // Sets a default nullability flag for all members inside the marked scope, so members need no
    // attribute of their own.
    [global::System.AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Method | AttributeTargets.Interface | AttributeTargets.Delegate, AllowMultiple = false, Inherited = false)]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
#nullable restore
    internal sealed partial class NullableContextAttribute : Attribute
    {
        /// <summary>
        /// Create NullableContextAttribute instance and pass flag through contructor.
        /// </summary>
        public NullableContextAttribute(byte flag)
        {
            Flag = flag;
        }
    }
}

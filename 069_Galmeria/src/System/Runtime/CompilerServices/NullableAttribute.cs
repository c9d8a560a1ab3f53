/*
 * Internal definition of the nullable-annotation attribute, which records nullability as a byte
 * array of flags.
 */
namespace System.Runtime.CompilerServices
{
#pragma warning disable CA1050

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.GenericParameter, AllowMultiple = false, Inherited = false)]
    internal sealed partial class NullableAttribute : Attribute
    {
        /// <summary>
        /// A single byte is wrapped in a one-element array, so NullableFlags holds an array
        /// whichever constructor is used.
        /// </summary>
        public NullableAttribute(byte i)
        {
            this.NullableFlags = new byte[] { i };
        }

        public NullableAttribute(byte[] i)
        {
            this.NullableFlags = i;
        }
    }

#pragma warning restore CA1050
}

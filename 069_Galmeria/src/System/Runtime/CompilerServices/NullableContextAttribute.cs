/*
 * Internal definition of the nullable-context attribute, which holds one byte flag giving the
 * default nullability for members of the annotated type or method.
 */
namespace System.Runtime.CompilerServices
{
#pragma warning disable CA1050

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Method | AttributeTargets.Interface | AttributeTargets.Delegate, AllowMultiple = false, Inherited = false)]
    internal sealed partial class NullableContextAttribute : Attribute
    {
        public NullableContextAttribute(byte i)
        {
            Flag = i;
        }
    }

#pragma warning restore CA1050
}

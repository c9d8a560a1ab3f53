/*
 * An internal attribute that stores one nullability byte in Flag. It may appear once per class,
 * struct, method, interface or delegate and is not inherited.
 */
#nullable enable
using System;

namespace System.Runtime.CompilerServices;

[AttributeUsage(
    AttributeTargets.Class |
    AttributeTargets.Struct |
    AttributeTargets.Method |
    AttributeTargets.Interface |
    AttributeTargets.Delegate,
    AllowMultiple = false,
    Inherited = false)]
internal sealed partial class NullableContextAttribute : Attribute
{
    public NullableContextAttribute(byte b)
    {
        this.Flag = b;
    }
}

/*
 * An internal attribute that holds nullability flags as bytes for classes, members, parameters,
 * return values and generic parameters. The single-byte constructor wraps its value in a
 * one-element NullableFlags array.
 */
#nullable enable
using System;

namespace System.Runtime.CompilerServices;

[AttributeUsage(
    AttributeTargets.Class |
    AttributeTargets.Property |
    AttributeTargets.Field |
    AttributeTargets.Event |
    AttributeTargets.Parameter |
    AttributeTargets.ReturnValue |
    AttributeTargets.GenericParameter,
    AllowMultiple = false,
    Inherited = false)]
internal sealed partial class NullableAttribute : Attribute
{
    public NullableAttribute(byte b)
    {
        this.NullableFlags = new[] { b };
    }

    public NullableAttribute(byte[] b)
    {
        this.NullableFlags = b;
    }
}

/*
 * Declares a lookup for a reflection method that converts values from one type to another.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;

namespace NCalc;

public interface ICustomConversionTable
{
    /// <summary>
    /// When this returns false, methodInfo may be null and must not be used.
    /// </summary>
    bool TryGetConversionMethod(Type fromType, Type toType, Type contextType,
        [MaybeNullWhen(false)] out MethodInfo methodInfo);
}

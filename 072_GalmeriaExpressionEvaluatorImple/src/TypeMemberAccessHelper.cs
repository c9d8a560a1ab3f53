using System.Reflection;
using Galmeria.Collections.WriteProtected.ReadOnly.List;

namespace Galmeria.ExpressionEvaluator.Implementation;

/// <summary>
/// Helper for members access on a Type.
/// </summary>
internal static class TypeMemberAccessHelper
{
    /// <summary>
    /// Returns the method info with the specific name which has context as the first argument.
    /// </summary>
    /// <param name="type">Containing type.</param>
    /// <param name="methodName">Name of the method.</param>
    /// <returns>Method info.</returns>
    internal static MethodInfo GetGenericConvertMethodWithContextArgument(Type type, string methodName)
    {
        Guard.ThrowIf.Argument.IsNull(methodName);
        Guard.ThrowIf.Argument.IsNull(type);

        // Single throws when no method or more than one method matches, so an overload with the
        // same shape under this name makes the lookup fail instead of picking one.
        return type
            .GetMethods()
            .ToReadOnly()
            .Single(info => info.Name == methodName && IsMatchedGenericWithContextArgument(info));
    }

    /// <summary>
    /// Returns the method info with the specific name which hasn't context argument.
    /// </summary>
    /// <param name="type">Containing type.</param>
    /// <param name="methodName">Name of the method.</param>
    /// <returns>Method info.</returns>
    internal static MethodInfo GetGenericConvertMethod(Type type, string methodName)
    {
        Guard.ThrowIf.Argument.IsNull(methodName);
        Guard.ThrowIf.Argument.IsNull(type);

        // Single throws on zero or several matches, so a name must have exactly one instance
        // overload of the form T2 Name<T1, T2>(T1).
        return type
            .GetMethods()
            .ToReadOnly()
            .Single(info => info.Name == methodName && IsMatchedGenericWithoutContextArgument(info));
    }

    /// <summary>
    /// Matches an instance method shaped TTo Name&lt;TFrom, TTo&gt;(ExpressionEvaluationContext,
    /// TFrom); the generic order matters, the first generic is the value argument and the second
    /// the return type.
    /// </summary>
    internal static bool IsMatchedGenericWithContextArgument(MethodInfo info)
    {
        // Static methods are rejected, so the result is meant to be invoked on an instance of the
        // containing type.
        if (info.IsStatic)
        {
            return false;
        }

        var generics = info.GetGenericArguments();
        var parameters = info.GetParameters();
        Type returnType = info.ReturnType;
               
        return
            generics.Length == 2 &&
            parameters.Length == 2 &&
            parameters[0].ParameterType == typeof(ExpressionEvaluationContext) &&
            parameters[1].ParameterType == generics[0] &&
            returnType == generics[1];
    }

    /// <summary>
    /// Matches an instance method shaped TTo Name&lt;TFrom, TTo&gt;(TFrom), the same as the context
    /// form without the leading context parameter.
    /// </summary>
    internal static bool IsMatchedGenericWithoutContextArgument(MethodInfo info)
    {
        if (info.IsStatic)
        {
            return false;
        }

        var generics = info.GetGenericArguments();
        var parameters = info.GetParameters();
        Type returnType = info.ReturnType;
               
        return
            generics.Length == 2 &&
            parameters.Length == 1 &&
            parameters[0].ParameterType == generics[0] &&
            returnType == generics[1];
    }
}

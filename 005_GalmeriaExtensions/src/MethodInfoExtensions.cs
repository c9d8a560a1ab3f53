/*
 * Copies a method's reflected parameters into a new list, passing each entry through
 * ThrowIf.Argument.IsNull so that a null entry is rejected.
 */
using System.Reflection;
using Guard;
using JetBrains.Annotations;

namespace Galmeria.Extensions;

public static class MethodInfoExtensions
{
	[Pure]
    public static IReadOnlyList<ParameterInfo> GetNotNullParameters(this MethodInfo methodInfo)
	{
		ThrowIf.Argument.IsNull(methodInfo,nameof(methodInfo));
		
		var parametersInfo = methodInfo.GetParameters();
        var parameters = new List<ParameterInfo>();
        
        foreach (var parameterInfo in parametersInfo)
        {
            ThrowIf.Argument.IsNull(parameterInfo,nameof(parameterInfo));
            parameters.Add(parameterInfo);
        }
        
        return parameters;
    }
}

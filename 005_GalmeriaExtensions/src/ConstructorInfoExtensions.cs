/*
 * Copies a constructor's parameters, in position order, into a new list after running each through
 * the null guard; a parameterless constructor gives an empty list.
 */
using System.Collections.Generic;
using System.Reflection;
using Guard;
using JetBrains.Annotations;

namespace Galmeria.Extensions {
    public static class ConstructorInfoExtensions {
        [Pure]
        public static IReadOnlyList<ParameterInfo> GetNotNullParameters(this ConstructorInfo constructorInfo) {
            Guard.ThrowIf.Argument.IsNull(constructorInfo, nameof(constructorInfo));
            var parameters = new List<ParameterInfo>();
            foreach (var parameterInfo in constructorInfo.GetParameters()) {
                Guard.ThrowIf.Argument.IsNull(parameterInfo, nameof(parameterInfo));
                parameters.Add(parameterInfo);
            }

            return parameters;
        }
    }
}

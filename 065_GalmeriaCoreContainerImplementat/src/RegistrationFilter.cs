using System.Collections;
using Galmeria.Extensions;

namespace Galmeria.Core.Container.Implementation
{
    internal static class RegistrationFilter
    {

        /// <summary>
        /// Returns the type argument of each IRequire&lt;&gt; interface a type implements, one
        /// entry per interface.
        /// </summary>
        private static IEnumerable<Type> GetRequireFixtures(Type type)
        {
            return type.GetInterfaces()
                .Where(i => i.IsEqualsToOpenGeneric(typeof(IRequire<>)))
                .Select(f => f.GetGenericArguments().Single());
        }
    }
}

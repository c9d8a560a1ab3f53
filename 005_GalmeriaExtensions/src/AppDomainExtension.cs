/*
 * Collects types from the assemblies loaded in an AppDomain, after dropping every assembly whose
 * full name starts with one of the ExceptAssemblies prefixes. GetAssemblies does that filtering on
 * top of GetNotNullAssemblies, and all three public queries start from it. LoadTypesWithAttribute
 * reads each assembly through ReflectAssembly, which keeps the loadable types of a partly broken
 * assembly. GetTypes and GetAttributesByTypes go through GetAssembliesTypes, which skips an
 * assembly outright when its GetTypes throws. The only shared state is the read-only prefix array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Guard;
using JetBrains.Annotations;

namespace Galmeria.Extensions {
    [PublicAPI]
    public static class AppDomainExtension {
        /// <summary>
        /// Prefixes are compared ordinally and case-sensitively against Assembly.FullName, so an
        /// entry excludes every assembly whose name merely begins with those characters, not only
        /// an exact match.
        /// </summary>
        private static readonly string[] ExceptAssemblies = { "Microsoft.", "System.", "GlueRESTAPIClient", "Ac" };

        /// <summary>
        /// Attribute lookup passes inherit true, so a type also qualifies when a base class carries
        /// an inheritable form of the attribute; the result is a fully built list.
        /// </summary>
        public static IEnumerable<Type> LoadTypesWithAttribute(this AppDomain curDomain, Type attributeType) {
            Guard.ThrowIf.Argument.IsNull(attributeType, nameof(attributeType));

            var list = new List<Type>();
            foreach (var assembly in GetAssemblies(curDomain)) {
                // ReflectAssembly returns a deferred query; AddRange runs it here, so attributes
                // are read before this method returns.
                list.AddRange(ReflectAssembly(assembly, attributeType));
            }

            return list;
        }

        public static IEnumerable<Type> GetTypes(this AppDomain source) {
            var assemblies = GetAssemblies(source);
            return assemblies.GetAssembliesTypes();
        }

        private static IEnumerable<Assembly> GetAssemblies(this AppDomain curDomain) {
            return curDomain
                .GetNotNullAssemblies()
                .Where(assembly => !ExceptAssemblies.Any(ea => assembly.FullName.StartsWith(ea, StringComparison.Ordinal)));
        }

        /// <summary>
        /// Any exception from GetTypes, including ReflectionTypeLoadException, drops that whole
        /// assembly, so these results can miss types that LoadTypesWithAttribute would still find.
        /// </summary>
        private static IEnumerable<Type> GetAssembliesTypes(this IEnumerable<Assembly> assemblies) {
            var allTypes = new List<Type>();
            foreach (var assembly in assemblies) {
                try {
                    allTypes.AddRange(assembly.GetTypes());
                }
                catch (Exception) {
                    // ignored
                }
            }

            return allTypes;
        }

        public static Dictionary<Type, List<T>> GetAttributesByTypes<T>(this AppDomain curDomain) {
            var attributesByTypes = new Dictionary<Type, List<T>>();
            foreach (var type in GetAssemblies(curDomain).GetAssembliesTypes()) {
                var attributes = type.GetCustomAttributes(typeof(T), true);
                if (attributes.Length > 0) {
                    // Only types with at least one matching attribute become keys; a type without
                    // any is absent rather than mapped to an empty list.
                    attributesByTypes[type] = new List<T>(attributes.OfType<T>());
                }
            }
            return attributesByTypes;
        }

        [Pure]
        public static IReadOnlyList<Assembly> GetNotNullAssemblies(this AppDomain appDomain) {
            var assemblies = new List<Assembly>();
            foreach (var assembly in appDomain.GetAssemblies()) {
                Guard.ThrowIf.Argument.IsNull(assembly, nameof(assembly));
                assemblies.Add(assembly);
            }
            return assemblies;
        }

        private static IEnumerable<Type> ReflectAssembly(Assembly assembly, Type attributeType) {
            Type[] types;
            try {
                types = assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e) {
                // The Types array of a ReflectionTypeLoadException holds the types that did load
                // and null in the slots of those that failed; WhereNotNull drops the nulls before
                // attributes are read.
                types = e.Types;
            }
            catch (Exception) {
                // Any other failure makes the assembly contribute no types instead of stopping the
                // scan.
                return Array.Empty<Type>();
            }
            Guard.ThrowIf.Argument.IsNull(types, nameof(types));
            var typesWithNotNull = types.WhereNotNull();
            // Deferred: attributes are read only when the caller enumerates the result.
            var listOfTypes = typesWithNotNull
                .Where(type => type.GetCustomAttributes(attributeType, true).Any());
            return listOfTypes;
        }
    }
}

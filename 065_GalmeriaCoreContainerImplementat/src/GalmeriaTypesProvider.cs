/*
 * Takes a one-time snapshot of the Galmeria assemblies and all their types, leaving out
 * interceptor proxy classes. It answers type queries from that snapshot. Each query starts a fresh
 * TypeEnumeration over Types and narrows it by attribute or by assignable base type.
 */
using System.Reflection;
using Galmeria.Core.Container.Attributes;
using Galmeria.Interceptors;
using Galmeria.Collections.WriteProtected.Constant.List;

namespace Galmeria.Core.Container.Implementation
{
    /// <summary>
    /// The default implementation of <see cref="IGalmeriaTypesProvider"/>.
    /// </summary>
    public sealed class GalmeriaTypesProvider : IGalmeriaTypesProvider
    {
        public GalmeriaTypesProvider()
        {
            // Only assemblies already loaded when this runs are scanned, and only those whose name
            // starts with "Galmeria." in any letter case.
            Assemblies = AppDomain
                .CurrentDomain
                .GetAssemblies()
                .Where(IsGalmeriaAssembly)
                .ToConstantList();

            // Types is built from Assemblies, so Assemblies must be assigned first.
            Types = GetTypes(Assemblies);
        }

        public ConstantList<Assembly> Assemblies { get; }
        public ConstantList<Type> Types { get; }

        public TypeEnumeration EnumerateTypes()
        {
            return new TypeEnumeration(Types.AsEnumerable());
        }

        public TypeEnumeration TypesWithAttribute<TAttribute>() where TAttribute : Attribute
        {
            return EnumerateTypes().WithAttribute<TAttribute>();
        }

        public TypeEnumeration TypesWithBase<TBase>()
        {
            return EnumerateTypes().WhereAssignableTo<TBase>();
        }

        public TypeEnumeration TypesWithBase(Type baseType)
        {
            Guard.ThrowIf.Argument.IsNull(baseType, nameof(baseType));

            return EnumerateTypes().WhereAssignableTo(baseType);
        }

        private static ConstantList<Type> GetTypes(ConstantList<Assembly> assemblies)
        {
            // The initial capacity is the number of assemblies, not the number of types.
            var builder = ConstantList.CreateBuilder<Type>(assemblies.Count);

            foreach (var assembly in assemblies)
            {
                // Assembly.GetTypes also returns non-public and nested types. It throws
                // ReflectionTypeLoadException when a type in the assembly cannot be loaded.
                foreach (var type in assembly.GetTypes())
                {
                    // Types marked as interceptor proxies are left out, so no query or registrator
                    // sees them.
                    if (type.GetCustomAttribute<InterceptorProxyClassAttribute>() is null)
                    {
                        builder.Add(type);
                    }
                }
            }
            return builder.MoveToConstant();
        }

        private static bool IsGalmeriaAssembly(Assembly assembly)
        {
            string? name = assembly.GetName().Name;
            // An assembly without a simple name makes construction throw instead of being skipped.
            Guard.ThrowIf.Variable.IsNull(name, nameof(name));
            return name.StartsWith("Galmeria.", StringComparison.OrdinalIgnoreCase);
        }
    }
}

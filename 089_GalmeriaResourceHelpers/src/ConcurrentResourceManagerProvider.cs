/*
 * Hands out one ResourceManager per assembly, reading resources under the base name "<assembly
 * simple name>.Resources.Strings". Both public overloads reduce their input to an assembly. A
 * thread-safe dictionary keyed by base name then creates the manager on first request and returns
 * the cached one afterwards.
 */
using System;
using System.Collections.Concurrent;
using System.Reflection;
using System.Resources;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using static Guard.ThrowIf;

namespace Galmeria.ResourceHelpers;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
public sealed class ConcurrentResourceManagerProvider : IConcurrentResourceManagerProvider
{
    public ResourceManager Provide(Type type)
    {
        Argument.IsNull(type, nameof(type));
        Assembly assembly = type.Assembly;
        return Provide(assembly);
    }

    public ResourceManager Provide(PropertyInfo propertyInfo)
    {
        Argument.IsNull(propertyInfo, nameof(propertyInfo));
        // The property's module, not its value type, picks the assembly that was searched.
        Assembly assembly = propertyInfo.Module.Assembly;
        return Provide(assembly);
    }

    private ResourceManager Provide(Assembly assembly)
    {
        var resourcesBaseName = GetResourcesBaseName(assembly);
        // Under contention the factory may run more than once, but only one manager is stored and
        // returned.
        return _resourceManagers.GetOrAdd(resourcesBaseName, name =>
        {
            Argument.IsNull(name, nameof(name));
            return new ResourceManager(name, assembly);
        });
    }

    private static string GetResourcesBaseName(Assembly assembly)
    {
        var assemblyName = assembly.GetName().Name;
        Variable.IsNull(assemblyName, nameof(assemblyName));
        // An assembly named "Foo.Bar" gives "Foo.Bar.Resources.Strings".
        return $"{assemblyName}.Resources.Strings";
    }

    private readonly ConcurrentDictionary<string, ResourceManager> _resourceManagers = new();
}

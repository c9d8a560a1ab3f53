/*
 * Keys the injected predefined family initializers by their FacadeType. On request, it wraps the
 * matching initializer in a PredefinedFamilyInitializerAdapter whose generic type is closed at run
 * time over the requested family type and the initializer's concrete class.
 */
using System.Diagnostics.CodeAnalysis;
using Galmeria.ModelsRepository.PredefinedFamilies;

using Galmeria.ModelsRepository.Implementation.FamilyFacades;

namespace Galmeria.ModelsRepository.Implementation.Initialization;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentPredefinedFamilyInitializerAdapterProvider : IConcurrentPredefinedFamilyInitializerAdapterProvider
{
    private readonly IReadOnlyDictionary<Type, IPredefinedFamilyInitializer> _familyInitializers;

    public ConcurrentPredefinedFamilyInitializerAdapterProvider(IReadOnlyList<IPredefinedFamilyInitializer> familyInitializers)
    {
        Guard.ThrowIf.Argument.IsNull(familyInitializers);
        // ToDictionary throws ArgumentException if two initializers report the same FacadeType.
        _familyInitializers = familyInitializers.ToDictionary(f => f.FacadeType, f => f);
    }

    public bool TryProvide(Type family, [MaybeNullWhen(false)] out IPredefinedFamilyInitializerAdapter initializerAdapter)
    {
        Guard.ThrowIf.Argument.IsNull(family);
        initializerAdapter = null;
        if(!_familyInitializers.TryGetValue(family, out var initializer))
            return false;
        // For family type F and an initializer of class X, this gives
        // PredefinedFamilyInitializerAdapter<F, X>. The initializer is its single constructor
        // argument.
        var adapterType = typeof(PredefinedFamilyInitializerAdapter<,>).MakeGenericType(family, initializer.GetType());
        initializerAdapter = (IPredefinedFamilyInitializerAdapter?) Activator.CreateInstance(adapterType, initializer);
        // A new adapter is created on every successful call.
        return initializerAdapter is not null;
    }
}

/*
 * Keeps a per-scope registry of component creators and builds single instances only when they are
 * first needed, falling back to a parent scope for types it does not register. Derived scopes call
 * Register during setup. Later, Resolve or TryResolve builds each local type at most once and
 * caches it, and Dispose releases the built instances in reverse creation order. A type may be
 * registered only once along the whole parent chain.
 */
using Galmeria.Container;
using Galmeria.Extensions;

namespace Galmeria.Api.Repository.Components;

internal class ComponentsScope : IDisposable
{
    private ComponentsScope? BaseScope { get; }

    private readonly Dictionary<Type, Func<object>> _creators = [];
    private readonly Dictionary<Type, object> _components = [];
    private readonly List<object> _componentsCreationOrder = [];

    internal ComponentsScope(ComponentsScope? baseScope)
    {
        BaseScope = baseScope;
    }

    internal T Resolve<T>() where T : class
    {
        // A type that is not registered here is looked up in the parent chain, and Resolve throws
        // only when the root scope lacks it too.
        if (!_creators.ContainsKey(typeof(T)))
        {
            return BaseScope != null ?
                BaseScope.Resolve<T>() :
                throw new InvalidOperationException("Component of type " + typeof(T).FullName + " is not registered");
        }

        // The first call runs the creator through CreateT, which also records the instance for
        // Dispose. Later calls return the cached instance.
        return (T)_components.GetOrAdd(typeof(T), CreateT<T>);
    }

    internal bool TryResolve(Type type, out object? component)
    {
        Guard.ThrowIf.Argument.IsNull(type, nameof(type));

        component = null;
        // This path calls the creator itself, so it adds a new instance to the creation order
        // for Dispose to reach.
        if (_creators.TryGetValue(type, out Func<object>? creator))
        {
            if (!_components.TryGetValue(type, out component))
            {
                component = creator();
                _components[type] = component;
                _componentsCreationOrder.Add(component);
            }
        }

        else if (BaseScope != null)
            return BaseScope.TryResolve(type, out component);

        return component != null;
    }

    private T CreateT<T>() where T : class
    {
        T component = (T)_creators[typeof(T)]();

        if (component == null) throw new NullReferenceException();

        _componentsCreationOrder.Add(component);
        return component;
    }

    protected void Register<T>(Func<T> creator)
    {
        Guard.ThrowIf.Argument.IsNull(creator, nameof(creator));

        IsValidComponent<T>();
        // The wrapper turns a null from the creator into NullReferenceException, so a registered
        // type never resolves to null.
        _creators[typeof(T)] = () =>
        {
            var component = creator();
            if (component == null) throw new NullReferenceException(creator.GetType().Name);
            return component;
        };
    }

    protected void Register<T>([System.Diagnostics.CodeAnalysis.DisallowNull] T component)
    {
        Guard.ThrowIf.Argument.IsNull(component, nameof(component));

        Register(() => component);
    }

    private void IsValidComponent<T>()
    {
        if (_creators.ContainsKey(typeof(T)))
        {
            throw new InvalidOperationException("Component of type " + typeof(T).FullName + " is already registered");
        }

        // Because every parent is checked too, a child scope cannot shadow a parent's
        // registration; trying to do so throws instead.
        BaseScope?.IsValidComponent<T>();
    }

    public void Dispose()
    {
        _componentsCreationOrder.Reverse();
        foreach (object component in _componentsCreationOrder)
        {
            (component as IDisposable)?.Dispose();
        }

        _componentsCreationOrder.Clear();
    }
}

using System.Diagnostics.CodeAnalysis;
using Galmeria.Container;
using Galmeria.Collections.WriteProtected.Constant.List;

namespace Galmeria.Api.Repository.Components;

[ExcludeFromCodeCoverage]
internal sealed class EmptyLifetime : ILifetime, INestedLifetime
#if !CLIENT_ASSEMBLY_BUILD
, IAsyncLifetime, IAsyncNestedLifetime
#endif
{
    public object LifetimeTag => typeof(Galmeria.Core.Container.LifetimeScopes.IApplicationLifetimeTag);

    public bool IsDisposing { get; private set; }

    #region ILifetime impl

    public INestedLifetime CreateLifetime()
    {
        throw new NotImplementedException();
    }

    public INestedLifetime CreateLifetime(IReadOnlyList<IRegistration> additionalRegistrations)
    {
        throw new NotImplementedException();
    }

    public INestedLifetime CreateLifetime<TLifetimeTag>() where TLifetimeTag : INamedLifetimeTag
    {
        throw new NotImplementedException();
    }

    public INestedLifetime CreateLifetime<TLifetimeTag>(IReadOnlyList<IRegistration>? additionalRegistrations = null) where TLifetimeTag : INamedLifetimeTag
    {
        throw new NotImplementedException();
    }
    
    public void AddBeforeDisposeAction(Action action) { }

    public void AddDisposeAction(Action action)
    {
        throw new NotImplementedException();
    }

    #endregion

    #region IAsyncLifetime impl

    public IAsyncNestedLifetime CreateAsyncLifetime()
    {
        throw new NotImplementedException();
    }

    public ValueTask<IAsyncNestedLifetime> CreateAsyncLifetime(ConstantList<IRegistration> additionalRegistrations)
    {
        throw new NotImplementedException();
    }

    public ValueTask<IAsyncNestedLifetime> CreateAsyncLifetime<TLifetimeTag>() where TLifetimeTag : INamedLifetimeTag
    {
        throw new NotImplementedException();
    }

    public ValueTask<IAsyncNestedLifetime> CreateAsyncLifetime<TLifetimeTag>(IReadOnlyList<IRegistration>? additionalRegistrations = null) where TLifetimeTag : INamedLifetimeTag
    {
        throw new NotImplementedException();
    }

    public void AddBeforeDisposeAction(Func<Task> func) => throw new NotImplementedException();
    public void AddBeforeDisposeAction(Func<ValueTask> func) => throw new NotImplementedException();
    public void AddDisposeAction(Func<Task> func) => throw new NotImplementedException();
    public void AddDisposeAction(Func<ValueTask> func) => throw new NotImplementedException();

    #endregion

    #region IDisposable impl

    public void Dispose()
    {
        IsDisposing = true;
    }

    #endregion

    #region IAsyncDisposable impl

    public ValueTask DisposeAsync()
    {
        IsDisposing = true;
        return ValueTask.CompletedTask;
    }

    #endregion
}

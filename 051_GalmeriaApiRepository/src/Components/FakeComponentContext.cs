/*
 * Autofac component context that supports nothing; reading its registry or resolving through it
 * throws NotSupportedException.
 */
using Galmeria.Container;

namespace Galmeria.Api.Repository.Components;

internal sealed class FakeComponentContext : Autofac.IComponentContext
{
    public Autofac.Core.IComponentRegistry ComponentRegistry => throw new NotSupportedException();

    public object ResolveComponent(in Autofac.ResolveRequest request) => throw new NotSupportedException();
}

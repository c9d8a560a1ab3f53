using Galmeria.Container;

namespace Galmeria.Api.Repository.Components;

/// <summary>
/// An empty context passed only to satisfy the OnResolving signature.
/// </summary>
internal sealed class FakeComponentContext : IComponentContext
{
}

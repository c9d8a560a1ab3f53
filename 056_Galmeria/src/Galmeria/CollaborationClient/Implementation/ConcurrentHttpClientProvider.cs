/*
 * Creates a single HttpClient for the application lifetime scope and gives that same instance to
 * every caller. Disposing the provider disposes the client, so clients taken from it cannot be
 * used after that.
 */
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.Scaffolding;

namespace Galmeria.CollaborationClient.Implementation;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentHttpClientProvider : BaseDisposable, IConcurrentHttpClientProvider
{
    private readonly HttpClient _httpClient;

    public ConcurrentHttpClientProvider()
    {
        _httpClient = new HttpClient();
    }

    public HttpClient Provide() => _httpClient;

    protected override void FreeManagedResources() => _httpClient.Dispose();
}

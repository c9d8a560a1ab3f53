/*
 * Lists and creates projects on a server whose address is given with each call, not at
 * construction. The base is built with an empty base URL. Each call sets BaseUrl and starts the
 * request under one lock, so calls on a shared instance cannot change the URL between those two
 * steps.
 */
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Guard;

namespace Galmeria.CollaborationClient.Implementation;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class CollaborationProjectClient : CollaborationHttpClient, ICollaborationProjectClient
{
    /// <summary>
    /// Guards the pair of steps "set BaseUrl, start request".
    /// </summary>
    private readonly object _syncRoot = new();

    public CollaborationProjectClient(IConcurrentHttpClientProvider httpClientProvider)
        : base(string.Empty, httpClientProvider.Provide())
    {
        Guard.ThrowIf.Argument.IsNull(httpClientProvider, nameof(httpClientProvider));
    }

    public async Task<IReadOnlyList<string>> GetProjectsAsync(string serverUrl, CancellationToken cancellationToken)
    {
        Guard.ThrowIf.Argument.IsNull(serverUrl, nameof(serverUrl));

        Task<IReadOnlyList<string>> task;

        lock (_syncRoot)
        {
            BaseUrl = serverUrl;
            // The task is only started inside the lock. It is awaited after the lock is released,
            // because await is not allowed inside a lock.
            task = Projects_GetAsync(cancellationToken);
        }

        // The lambda hands back the task that was already started, so WrapApiExceptionsAsync only
        // observes it.
        return await WrapApiExceptionsAsync(() => task).ConfigureAwait(false);
    }

    public async Task CreateProjectAsync(string serverUrl, string projectName, CancellationToken cancellationToken)
    {
        Guard.ThrowIf.Argument.IsNull(projectName, nameof(projectName));
        Guard.ThrowIf.Argument.IsNull(serverUrl, nameof(serverUrl));

        Task task;

        lock (_syncRoot)
        {
            BaseUrl = serverUrl;
            task = Projects_PostAsync(projectName, cancellationToken);
        }

        await WrapApiExceptionsAsync(() => task).ConfigureAwait(false);
    }
}

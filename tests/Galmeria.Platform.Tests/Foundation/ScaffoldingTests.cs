/*
 * Tests the disposal base classes. The synchronous one frees managed resources before unmanaged
 * ones. The concurrent asynchronous one frees only once under racing disposals, refuses new
 * blocker scopes afterwards, and waits for open scopes to close.
 */
using Galmeria.Scaffolding;

namespace Galmeria.Platform.Tests.Foundation;

public class ScaffoldingTests
{
    private sealed class Resource : BaseDisposable
    {
        public List<string> Calls { get; } = [];
        protected override void FreeManagedResources() => Calls.Add("managed");
        protected override void FreeUnmanagedResources() => Calls.Add("unmanaged");
    }

    private sealed class ConcurrentResource : ConcurrentDisposableAsync
    {
        /// <summary>
        /// Counted with Interlocked so that if both racing disposals ran the free step, both
        /// increments would be seen.
        /// </summary>
        public int Freed;
        public DisposeBlockerScope Begin() => BeginDisposeBlockerScopeOrThrow();

        protected override ValueTask FreeManagedResourcesAsync()
        {
            Interlocked.Increment(ref Freed);
            return ValueTask.CompletedTask;
        }
    }

    [Fact]
    public void BaseDisposable_FreesManagedThenUnmanaged()
    {
        var resource = new Resource();
        resource.Dispose();
        Assert.Equal(["managed", "unmanaged"], resource.Calls);
    }

    [Fact]
    public async Task ConcurrentDisposable_DisposesOnce_AndRejectsNewScopes()
    {
        var resource = new ConcurrentResource();
        await Task.WhenAll(resource.DisposeAsync().AsTask(), resource.DisposeAsync().AsTask());

        Assert.Equal(1, resource.Freed);
        Assert.Throws<ObjectDisposedException>(() => resource.Begin());
    }

    [Fact]
    public async Task ConcurrentDisposable_WaitsForActiveScope()
    {
        var resource = new ConcurrentResource();
        var scope = resource.Begin();

        var disposing = resource.DisposeAsync().AsTask();
        // The delay gives disposal time to run; Freed staying at zero shows that the open scope
        // holds it back.
        await Task.Delay(50);
        Assert.Equal(0, resource.Freed);

        scope.Dispose();
        await disposing.WaitAsync(TimeSpan.FromSeconds(5));
        Assert.Equal(1, resource.Freed);
    }
}

namespace Galmeria.EventBroker.Strategies;

/// <summary>
/// Runs the async work on the thread pool and the sync work on the calling thread.
/// </summary>
[RaiseExecutorStrategy(typeof(IAnyThreadExecutorStrategy))]
internal sealed class ConcurrentAnyThreadExecutorStrategy : IConcurrentRaiseExecutorStrategy
{
    /// <inheritdoc />
    public Task InvokeAsync(Func<Task> func, CancellationToken cancellationToken)
    {
        Guard.ThrowIf.Argument.IsNull(func);

        return Task.Run(func, cancellationToken);
    }

    /// <inheritdoc />
    public void Invoke<TContext>(Action<TContext, CancellationToken> func, TContext context, CancellationToken token)
    {
        Guard.ThrowIf.Argument.IsNull(func);

        func(context, token);
    }
}

/*
 * Collects events published from any thread in a queue and hands them to subscribers in batches. A
 * one-shot timer runs PublishQueued, which drains the queue, raises every registered handle with
 * the whole batch and waits for all of them before re-arming itself. One semaphore is held for a
 * whole tick and also for subscriber removal and disposal, so neither overlaps a running tick.
 * Disposal cancels first, so later ticks return at once and the timer stops.
 */
using System.Collections.Concurrent;
using Galmeria.Collections.WriteProtected.Constant.Dictionary;
using Galmeria.Common.Logging;
using Galmeria.Scaffolding;

namespace Galmeria.EventBroker.Strategies;

/// <summary>
/// Published events wait in a queue; on each timer tick the queue is emptied and every subscriber
/// gets the events it takes as one pack, through the raise executor strategy it names.
/// </summary>
[PublishStrategy(typeof(IPublicationByTimerStrategy))]
internal sealed class ConcurrentPublicationByTimerStrategy : BaseDisposable, IConcurrentPublishStrategy
{
    /// <summary>
    /// This is the gap after a tick ends, not a fixed rate.
    /// </summary>
    private static readonly TimeSpan PublicationPeriod = TimeSpan.FromMilliseconds(100);

    private readonly ConstantDictionary<Type, IConcurrentRaiseExecutorStrategy> _raiseExecutorStrategies;
    private readonly ILogger _logger;
    private readonly ConcurrentQueue<(Type TargetType, EventArgs Args)> _events = new();
    /// <summary>
    /// Used as a concurrent set: only the keys are read, and the value is always true.
    /// </summary>
    private readonly ConcurrentDictionary<SubscriberHandle, bool> _subscribers = new();
    private readonly SemaphoreSlim _publicationLock = new(1, 1);
    private readonly CancellationTokenSource _cancellation = new();
    private readonly Timer _timer;

    public ConcurrentPublicationByTimerStrategy(IReadOnlyList<IConcurrentRaiseExecutorStrategyProvider> raiseExecutorStrategyProviders, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(raiseExecutorStrategyProviders);
        Guard.ThrowIf.Argument.IsNull(logger);

        _raiseExecutorStrategies = raiseExecutorStrategyProviders.ToConstantDictionary(p => p.MarkInterface, p => p.Strategy);
        _logger = logger;
        // The first tick comes after 100 ms, and the infinite period makes the timer one-shot.
        _timer = new Timer(_ => PublishQueued(), null, PublicationPeriod, Timeout.InfiniteTimeSpan);
    }

    /// <inheritdoc />
    public void Publish(Type targetType, IReadOnlyList<EventArgs> argsList)
    {
        // Each event goes through the single-event overload, which checks targetType; an empty
        // list enqueues nothing.
        Guard.ThrowIf.Argument.IsNull(argsList);

        foreach (EventArgs args in argsList)
        {
            Publish(targetType, args);
        }
    }

    /// <inheritdoc />
    public void Publish(Type targetType, EventArgs args)
    {
        Guard.ThrowIf.Argument.IsNull(targetType);
        Guard.ThrowIf.Argument.IsNull(args);

        // Subscribers see the event at the next tick, not during this call.
        _events.Enqueue((targetType, args));
    }

    /// <inheritdoc />
    public ISubscriberHandle<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy> PrepareSubscriber<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>()
        where TEventArgs : EventArgs where TPublishStrategy : class, IPublishStrategy where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy
    {
        var handle = new SubscriberHandle<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>(_raiseExecutorStrategies[typeof(TRaiseExecutorStrategy)]);

        // A handle is raised from the next tick on, and until SetSubscriber runs, its RaiseAsync
        // returns a completed task.
        _subscribers.TryAdd(handle, true);

        return handle;
    }

    /// <summary>
    /// Waits for a publication in progress, so the subscriber is not raised once this completes.
    /// </summary>
    public async Task RemoveSubscriberAsync<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>(ISubscriberHandle<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy> subscriberHandle)
        where TEventArgs : EventArgs where TPublishStrategy : class, IPublishStrategy where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy
    {
        Guard.ThrowIf.Argument.IsNull(subscriberHandle);

        // A tick holds this lock through Task.WaitAll, so removal waits until every subscriber of
        // that tick has finished.
        await _publicationLock.WaitAsync().ConfigureAwait(false);

        try
        {
            _subscribers.TryRemove((SubscriberHandle)subscriberHandle, out _);
        }
        finally
        {
            _publicationLock.Release();
        }
    }

    private void PublishQueued()
    {
        _publicationLock.Wait();

        try
        {
            // After disposal the tick returns without re-arming, which stops the timer for good.
            if (_cancellation.IsCancellationRequested)
            {
                return;
            }

            var events = new List<(Type TargetType, EventArgs Args)>();

            // Events enqueued while this loop runs may join this batch or wait for the next one.
            while (_events.TryDequeue(out var publishedEvent))
            {
                events.Add(publishedEvent);
            }

            // When nothing is queued, no subscriber is raised, but the timer is still re-armed
            // below.
            if (events.Count > 0)
            {
                try
                {
                    // Each handle picks its own events from the shared batch, and the token is
                    // cancelled on disposal.
                    Task.WaitAll(_subscribers.Keys.Select(s => s.RaiseAsync(events, _cancellation.Token)).ToArray());
                }
                catch (AggregateException exception)
                {
                    // A failing subscriber does not keep the others or the next ticks from their events.
                    _logger.Warning("Event subscribers throw {@Exception}", exception);
                }
            }

            // Re-arming happens only here, so a tick that takes 250 ms puts 350 ms between tick
            // starts.
            _timer.Change(PublicationPeriod, Timeout.InfiniteTimeSpan);
        }
        finally
        {
            _publicationLock.Release();
        }
    }

    protected override void FreeManagedResources()
    {
        // Cancel comes before waiting, so a tick blocked on the lock sees the cancellation and
        // does not re-arm.
        _cancellation.Cancel();
        // This waits for a running tick to finish before the timer is disposed.
        _publicationLock.Wait();

        try
        {
            _timer.Dispose();
        }
        finally
        {
            _publicationLock.Release();
        }
    }
}

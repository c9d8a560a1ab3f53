using System.Reflection;

namespace Galmeria.EventBroker.Strategies;

/// <summary>
/// Provider of the publish strategy TStrategy, under the marker its [PublishStrategy] names.
/// </summary>
internal sealed class ConcurrentPublishStrategyProvider<TStrategy> : IConcurrentPublishStrategyProvider where TStrategy : IConcurrentPublishStrategy
{
    public ConcurrentPublishStrategyProvider(TStrategy strategy)
    {
        Guard.ThrowIf.Argument.IsNull(strategy);

        Strategy = strategy;
        MarkInterface = typeof(TStrategy).GetCustomAttribute<PublishStrategyAttribute>()!.MarkerInterface;
    }

    public IConcurrentPublishStrategy Strategy { get; }

    public Type MarkInterface { get; }
}

/// <summary>
/// Provider of the raise executor strategy TStrategy, under the marker its [RaiseExecutorStrategy] names.
/// </summary>
internal sealed class ConcurrentRaiseExecutorStrategyProvider<TStrategy> : IConcurrentRaiseExecutorStrategyProvider where TStrategy : IConcurrentRaiseExecutorStrategy
{
    public ConcurrentRaiseExecutorStrategyProvider(TStrategy strategy)
    {
        Guard.ThrowIf.Argument.IsNull(strategy);

        Strategy = strategy;
        MarkInterface = typeof(TStrategy).GetCustomAttribute<RaiseExecutorStrategyAttribute>()!.MarkerInterface;
    }

    public IConcurrentRaiseExecutorStrategy Strategy { get; }

    public Type MarkInterface { get; }
}

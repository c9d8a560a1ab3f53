using Galmeria.Collections.WriteProtected.Constant.Dictionary;
using Galmeria.Scaffolding;

namespace Galmeria.EventBroker;

/// <summary>
/// One broker per application lifetime scope; strategies are keyed by their marker interface.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentEventBroker : BaseDisposable, IConcurrentEventBroker
{
    private readonly ConstantDictionary<Type, IConcurrentPublishStrategy> _publishStrategies;

    public ConcurrentEventBroker(IReadOnlyList<IConcurrentPublishStrategyProvider> publishStrategyProviders)
    {
        Guard.ThrowIf.Argument.IsNull(publishStrategyProviders);

        // Built once from all providers; a duplicate marker interface cannot map to two strategies
        // in the same dictionary.
        _publishStrategies = publishStrategyProviders.ToConstantDictionary(p => p.MarkInterface, p => p.Strategy);
    }
}

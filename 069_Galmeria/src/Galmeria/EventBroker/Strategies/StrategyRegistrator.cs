using Galmeria.Container.Registration;
using Galmeria.Core.Container;

namespace Galmeria.EventBroker.Strategies;

/// <summary>
/// Registers each class marked [PublishStrategy] or [RaiseExecutorStrategy] as itself, one per
/// application lifetime, with a provider that gives it to the broker under its marker interface.
/// </summary>
[CustomRegistrator]
internal sealed class StrategyRegistrator : ICustomRegistrator<IApplicationLifetimeTag>
{
    public IReadOnlyList<IRegistration<IApplicationLifetimeTag>> GetRegistrations(IGalmeriaTypesProvider typesProvider)
    {
        Guard.ThrowIf.Argument.IsNull(typesProvider);

        var results = new List<IRegistration<IApplicationLifetimeTag>>();

        foreach (Type type in typesProvider.TypesWithAttribute<PublishStrategyAttribute>())
        {
            results.Add(new AsSelfSingletonRegistration<IApplicationLifetimeTag>(type));
            results.Add(new SingletonRegistration<IApplicationLifetimeTag>(typeof(ConcurrentPublishStrategyProvider<>).MakeGenericType(type)));
        }

        foreach (Type type in typesProvider.TypesWithAttribute<RaiseExecutorStrategyAttribute>())
        {
            results.Add(new AsSelfSingletonRegistration<IApplicationLifetimeTag>(type));
            results.Add(new SingletonRegistration<IApplicationLifetimeTag>(typeof(ConcurrentRaiseExecutorStrategyProvider<>).MakeGenericType(type)));
        }

        return results;
    }
}

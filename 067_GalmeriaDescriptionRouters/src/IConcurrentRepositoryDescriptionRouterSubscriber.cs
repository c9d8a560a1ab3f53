/*
 * Subscribers receive the root router; Priority defaults to BelowNormal unless an implementer
 * overrides it.
 */
using Galmeria.DescriptionRouters.DescriptionRouters;

namespace Galmeria.DescriptionRouters;

public interface IConcurrentRepositoryDescriptionRouterSubscriber
{
    void Subscribe(IRepositoryDescriptionRouterWithNoneData router);

    SubscriberPriority Priority => SubscriberPriority.BelowNormal;
}

/*
 * Lets an implementer register its handlers through the concurrent event router it is given.
 */
using Guard;

namespace Galmeria.ModelsRepository.Events;

public interface IConcurrentEventRouterSubscriber
{
  void Subscribe(IConcurrentEventRouter eventRouter);
}

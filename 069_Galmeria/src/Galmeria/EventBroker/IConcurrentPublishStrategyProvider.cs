/*
 * Pairs a publish strategy instance with the marker interface type that identifies it.
 */
using System;


namespace Galmeria.EventBroker;


public interface IConcurrentPublishStrategyProvider
{
    IConcurrentPublishStrategy Strategy { get; }

    Type MarkInterface { get; }
}

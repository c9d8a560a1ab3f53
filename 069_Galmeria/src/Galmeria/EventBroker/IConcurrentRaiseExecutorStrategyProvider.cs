/*
 * Pairs a raise executor strategy instance with the marker interface type that identifies it.
 */
using System;


namespace Galmeria.EventBroker;


public interface IConcurrentRaiseExecutorStrategyProvider
{
    IConcurrentRaiseExecutorStrategy Strategy{ get; }

    Type MarkInterface { get; }
}

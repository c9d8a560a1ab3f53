/*
 * Publishes one event argument, or a read-only list of them, for a target type.
 */
using System;
using System.Collections.Generic;


namespace Galmeria.EventBroker;


public interface IConcurrentEventPublisher
{
    void Publish( Type targetType, EventArgs args );
    
    void Publish( Type targetType, IReadOnlyList<EventArgs> argsList );
}

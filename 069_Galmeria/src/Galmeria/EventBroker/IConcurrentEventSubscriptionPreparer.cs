/*
 * Given a component type, returns a read-only list of subscriber preparations for it.
 */
using System;
using System.Collections.Generic;


namespace Galmeria.EventBroker;


internal interface IConcurrentEventSubscriptionPreparer
{
    IReadOnlyList<ISubscriberPreparation> Prepare( Type componentType );
}

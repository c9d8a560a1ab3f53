/*
 * A service that reports an exception, with a flag for whether it is a cache bug.
 */
using System;

namespace Galmeria.RBim.RPlatform.Application
{
    public interface IBugSender : IRevitService
    {
        void SendBug(Exception exception, bool isCacheBug);
    }
}

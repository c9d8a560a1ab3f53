using System;

namespace Galmeria.ModelsRepository
{
    /// <summary>
    /// Makes new GUIDs, so callers can be given a predictable source.
    /// Here, below 045 (ConcurrentGuidCreator) and 079 (the collaborative data provider), which both use it.
    /// </summary>
    public interface IConcurrentGuidCreator
    {
        Guid NewGuid();
    }
}

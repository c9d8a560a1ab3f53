using System;

namespace Galmeria.ModelsRepository
{
    /// <summary>
    /// Makes new GUIDs, so callers can be given a predictable source.
    /// </summary>
    public interface IConcurrentGuidCreator
    {
        Guid NewGuid();
    }
}

using System;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;

namespace Galmeria.ModelsRepository
{
    /// <summary>
    /// Injects <see cref="Guid.NewGuid"/> functionality.
    /// </summary>
    [InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
    public class ConcurrentGuidCreator : IConcurrentGuidCreator
    {
        /// <inheritdoc />
        public Guid NewGuid() => Guid.NewGuid();
    }
}

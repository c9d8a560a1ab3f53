using System.ComponentModel;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;

namespace Galmeria.ExpressionEvaluator.Implementation;

/// <summary>
/// This class represents a thread-safe generator of names for runtime generated properties.
/// </summary>
[Localizable(false)]
[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentPropertyNameProvider : IConcurrentPropertyNameProvider
{
    #region IConcurrentPropertyNameProvider implementation
       
    /// <summary>
    /// The name depends only on the index, so the same index always yields the same name and calls
    /// need no locking. Example: index 3 gives "name3".
    /// </summary>
    public string GetPropertyName(int index)
    {
        return $"name{index}";
    }

    #endregion
}

/*
 * Process-wide registry, one per TDescriptionInfo type argument, mapping an interface type to its
 * description info. Entries can only be added.
 */
using System.Collections.Concurrent;
using Guard;

namespace Galmeria.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;

public static class GeneratedDescriptionsMap<TDescriptionInfo>
{
  private static readonly ConcurrentDictionary<Type, TDescriptionInfo> PrivateMap = new();

  /// <summary>
  /// Returns the live dictionary through a read-only interface, so later additions show up in it.
  /// </summary>
  public static IReadOnlyDictionary<Type, TDescriptionInfo> Map => PrivateMap;

  public static void AddDescription(Type interfaceType, TDescriptionInfo instanceDescriptionInfo)
  {
    Guard.ThrowIf.Argument.IsNull(interfaceType);

    // A second add for the same interface throws instead of replacing the first entry.
    if (!PrivateMap.TryAdd(interfaceType, instanceDescriptionInfo))
    {
      throw new InvalidOperationException($"Duplicate definition for interface {interfaceType}");
    }
  }
}

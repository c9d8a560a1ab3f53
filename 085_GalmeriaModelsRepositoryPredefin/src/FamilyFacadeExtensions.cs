/*
 * Reflection and list helpers for family facades. The two type lookups each find the one
 * implemented interface that carries CustomFamilyFacadeAttribute or PredefinedFamilyAttribute.
 * Both lookups store their answer in one shared cache keyed by the facade's runtime type.
 * AsPresence wraps a predefined facade's FamilyId, and the list helpers cast elements to a
 * requested facade type.
 */
using System.Collections.Concurrent;
using System.Reflection;
using Galmeria.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Guard;

namespace Galmeria.ModelsRepository.PredefinedFamilies;

public static class FamilyFacadeExtensions
{
    /// <summary>
    /// Single throws unless exactly one interface of the runtime type carries the attribute. The
    /// factory runs only on a cache miss, so later calls for the same type skip reflection.
    /// </summary>
    public static Type GetCustomFamilyFacadeType(this ICustomFamilyFacade facade)
    {
        Guard.ThrowIf.Argument.IsNull(facade);

        return CollectedTypes
          .GetOrAdd(
                key: facade.GetType(),
                valueFactory: type => type
                    .GetInterfaces()
                    .Single(
                        predicate: i => i.GetCustomAttribute<CustomFamilyFacadeAttribute>() is not null
                    )
            )!;
    }
    public static Type GetPredefinedFamilyFacadeType(this IPredefinedFamilyFacade facade)
    {
        Guard.ThrowIf.Argument.IsNull(facade);

        return CollectedTypes
          .GetOrAdd(
                key: facade.GetType(),
                valueFactory: type => type
                    .GetInterfaces()
                    .Single(
                        predicate: i => i.GetCustomAttribute<PredefinedFamilyAttribute>() is not null
                    )
            )!;
    }
    /// <summary>
    /// The recorded type is the compile-time TFacade, not facade.GetType(). Calling through an
    /// interface-typed variable therefore stores that interface.
    /// </summary>
    public static Presence<TFacade> AsPresence<TFacade>(this TFacade facade)
        where TFacade : IPredefinedFamilyFacade
    {
        Guard.ThrowIf.Argument.IsNull(facade);

        return new(
            id: facade.FamilyId,
            type: typeof(TFacade)
        );
    }

    /// <summary>
    /// Builds a new list eagerly. An element that isn't a TTo makes the explicit cast throw.
    /// </summary>
    public static IReadOnlyList<TTo> Cast<TTo>(this IReadOnlyList<IFamilyFacadeBase> list)
        where TTo : IFamilyFacadeBase
    {
        Guard.ThrowIf.Argument.IsNull(list);

        var result = new List<TTo>(capacity: list.Count);

        for (int i = 0; i < list.Count; ++i)
        {
            result.Add((TTo)list[i]);
        }

        return result;
    }

    /// <summary>
    /// An empty list gives default, for example null for a reference TFacade. Otherwise only
    /// element 0 is cast, so a mismatched first element throws.
    /// </summary>
    public static TFacade? FirstOrDefault<TFacade>(this IReadOnlyList<IFamilyFacadeBase> list)
    {
        Guard.ThrowIf.Argument.IsNull(list);

        if (list.Count == 0) return default!;

        return (TFacade)list[0];
    }

    private static readonly ConcurrentDictionary<Type, Type> CollectedTypes = new();
}

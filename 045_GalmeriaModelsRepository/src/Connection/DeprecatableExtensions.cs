/*
 * Filters and tests repository objects by deprecation according to an ObjectAccessStrategy:
 * Available keeps objects that are not deprecated, Deprecated keeps only deprecated ones, and Any
 * keeps everything. The sequence filter and the single-object check apply the same mapping. The
 * IRepositoryObject overload defers to the IDeprecatable one when the object implements it, and
 * otherwise treats the object as never deprecated. In the IDeprecatable methods, a strategy
 * outside the three named values throws ArgumentOutOfRangeException.
 */
using System.Diagnostics.CodeAnalysis;

using Galmeria.ModelsRepository.Objects;

namespace Galmeria.ModelsRepository.Connection;

[SourceCodeFile("PRITAVIK-CO-00472", "rev_9")]
public static class DeprecatableExtensions
{
    public static IEnumerable<T> WithObjectAccess<T>(this IEnumerable<T> enumerable, ObjectAccessStrategy objectAccessStrategy)
        where T : class, IDeprecatable
    {
        Guard.ThrowIf.Argument.IsNull(enumerable, nameof(enumerable));

        switch (objectAccessStrategy)
        {
            case ObjectAccessStrategy.Available:
                enumerable = enumerable.Where(p => !p.Deprecated);
                // The jump to the Any case returns the filtered sequence. Where is deferred, so
                // Deprecated is read during enumeration, not when this method runs.
                goto case ObjectAccessStrategy.Any;

            case ObjectAccessStrategy.Deprecated:
                enumerable = enumerable.Where(p => p.Deprecated);
                goto case ObjectAccessStrategy.Any;

            default:
                // Reached only for values outside the named members, such as an integer cast to
                // the enum.
                throw new ArgumentOutOfRangeException(nameof(objectAccessStrategy), objectAccessStrategy, null);

            case ObjectAccessStrategy.Any:
                return enumerable;
        }
    }

    public static bool IsObjectAccessible(this IDeprecatable deprecatable, ObjectAccessStrategy objectAccessStrategy)
    {
        Guard.ThrowIf.Argument.IsNull(deprecatable, nameof(deprecatable));

        return objectAccessStrategy switch
        {
            ObjectAccessStrategy.Available => !deprecatable.Deprecated,
            ObjectAccessStrategy.Deprecated => deprecatable.Deprecated,
            ObjectAccessStrategy.Any => true,
            _ => throw new ArgumentOutOfRangeException(nameof(objectAccessStrategy), objectAccessStrategy, null)
        };
    }

    public static bool IsObjectAccessible(this IRepositoryObject @object, ObjectAccessStrategy objectAccessStrategy)
    {
        // A null object fails this type test and is handled like an object that cannot be
        // deprecated.
        if (@object is IDeprecatable deprecatable)
            return deprecatable.IsObjectAccessible(objectAccessStrategy);

        // An object that cannot be deprecated is accessible under Available and Any, but not under
        // Deprecated.
        return objectAccessStrategy != ObjectAccessStrategy.Deprecated;
    }

    public static bool IsDeprecated(this IRepositoryObject @object)
    {
        Guard.ThrowIf.Argument.IsNull(@object, nameof(@object));

        // Objects that do not implement IDeprecatable always report false.
        return @object is IDeprecatable deprecatable && deprecatable.Deprecated;
    }
}

/*
 * Looks up an object by id on the connection and then applies the access strategy, so an object
 * that is found but filtered out also returns false.
 */
using System.Diagnostics.CodeAnalysis;

using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Objects;

namespace Galmeria.ModelsRepository.Connection;

[SourceCodeFile("PRITAVIK-CO-00472", "rev_9")]
public static class RepositoryConnectionDataAccessExtensions
{
    public static bool TryGetObject<T>(this IRepositoryConnectionDataAccess connectionDataAccess,
        InstanceId id,
        [MaybeNullWhen(false)] out T @object, ObjectAccessStrategy objectAccessStrategy)
        where T : class, IRepositoryObject
    {
        Guard.ThrowIf.Argument.IsNull(connectionDataAccess, nameof(connectionDataAccess));

        if (!connectionDataAccess.TryGetObject(id, out @object))
        {
            return false;
        }

        // On this false path the out parameter still holds the object that was found.
        return @object.IsObjectAccessible(objectAccessStrategy);
    }
}

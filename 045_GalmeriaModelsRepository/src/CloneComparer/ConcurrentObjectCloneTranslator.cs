using System.Diagnostics.CodeAnalysis;
using Galmeria.ModelsRepository.Objects;

namespace Galmeria.ModelsRepository.CloneComparer;

/// <summary>
/// Adapts the untyped TryTranslateObject entry point to a typed override for one kind of root object.
/// </summary>
public abstract class ConcurrentObjectCloneTranslator<T> : IConcurrentObjectCloneTranslator
    where T : class, IReadOnlyRepositoryRootObject
{
    public Type ObjectType => typeof(T);

    public bool TryTranslateObject(IReadOnlyRepositoryRootObject destinationRootObject,
                                   IReadOnlyRepositoryObject sourceObject,
                                   [MaybeNullWhen(false)] out IReadOnlyRepositoryObject translatedObject)
    {
        Guard.ThrowIf.Argument.IsNull(destinationRootObject);
        Guard.ThrowIf.Argument.IsNull(sourceObject);

        // Throws InvalidCastException for a root object that is not a T.
        return TryTranslateObject((T)destinationRootObject, sourceObject, out translatedObject);
    }

    protected abstract bool TryTranslateObject(T destinationRootObject,
                                               IReadOnlyRepositoryObject sourceObject,
                                               [MaybeNullWhen(false)] out IReadOnlyRepositoryObject translatedObject);
}

using Galmeria.ModelsRepository.Objects;

namespace Galmeria.ModelsRepository.CloneComparer;

/// <summary>
/// Adapts the untyped CompareObjects entry point to a typed override for one kind of object.
/// </summary>
public abstract class ConcurrentObjectCloneComparer<T> : IConcurrentObjectCloneComparer
    where T : class, IReadOnlyRepositoryObject
{
    public Type ObjectType => typeof(T);

    public bool CompareObjects(IReadOnlyRepositoryObject sourceObject, IReadOnlyRepositoryObject destinationObject)
    {
        Guard.ThrowIf.Argument.IsNull(sourceObject);
        Guard.ThrowIf.Argument.IsNull(destinationObject);

        // Throws InvalidCastException for objects that are not a T, so a comparer must only be
        // asked about objects of its ObjectType.
        return CompareObjects((T)sourceObject, (T)destinationObject);
    }

    protected abstract bool CompareObjects(T sourceObject, T destinationObject);
}

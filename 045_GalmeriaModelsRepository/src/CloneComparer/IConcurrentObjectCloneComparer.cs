using Galmeria.ModelsRepository.Objects;

namespace Galmeria.ModelsRepository.CloneComparer;

/// <summary>
/// Tells whether two objects of <see cref="ObjectType"/>, one in the source and one in the
/// destination, are clones of each other.
/// </summary>
public interface IConcurrentObjectCloneComparer
{
    Type ObjectType { get; }

    bool CompareObjects(IReadOnlyRepositoryObject sourceObject, IReadOnlyRepositoryObject destinationObject);
}

using System.Diagnostics.CodeAnalysis;
using Galmeria.ModelsRepository.Objects;

namespace Galmeria.ModelsRepository.CloneComparer;

/// <summary>
/// Finds, inside a destination root object of <see cref="ObjectType"/>, the object that stands for
/// a source object.
/// </summary>
public interface IConcurrentObjectCloneTranslator
{
    Type ObjectType { get; }

    bool TryTranslateObject(IReadOnlyRepositoryRootObject destinationRootObject,
                            IReadOnlyRepositoryObject sourceObject,
                            [MaybeNullWhen(false)] out IReadOnlyRepositoryObject translatedObject);
}

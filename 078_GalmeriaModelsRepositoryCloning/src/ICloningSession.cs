using System.Diagnostics.CodeAnalysis;
using Galmeria.ModelsRepository.Objects;

namespace Galmeria.ModelsRepository.Cloning;

/// <summary>
/// One run of cloning into a destination repository: the pairs made so far and the objects of the
/// source that the destination already holds under other ids (translated).
/// </summary>
public interface ICloningSession
{
    ICloneMap CloneMap { get; }

    IReadWriteRepositoryObject CloneObject(IReadWriteRepositoryRootObject destinationOwner, IReadOnlyRepositoryObject sourceObject);

    IRepositoryObject RestoreOrCloneRootObject(IReadOnlyRepositoryRootObject sourceRootObject);

    bool TryGetTranslatedObject(IReadOnlyRepositoryObject sourceObject, [MaybeNullWhen(false)] out IReadOnlyRepositoryObject translatedObject);

    bool TryGetTranslatedRootObject(IReadOnlyRepositoryRootObject sourceRootObject, [MaybeNullWhen(false)] out IRepositoryRootObject translatedRootObject);

    void AppendClonedPair(IReadOnlyRepositoryObject sourceObject, IReadWriteRepositoryObject clonedObject);

    void AppendTranslatedPair(IReadOnlyRepositoryObject sourceObject, IReadWriteRepositoryObject translatedObject);
}

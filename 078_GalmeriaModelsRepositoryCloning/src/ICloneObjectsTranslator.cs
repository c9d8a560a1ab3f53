/*
 * Defines how objects from a source repository map to translated counterparts: one method turns a
 * root object into the typed TRootObject, the other maps any object, and each reports failure
 * through false.
 */
using Galmeria.ModelsRepository.Objects;
using System.Diagnostics.CodeAnalysis;

namespace Galmeria.ModelsRepository.Cloning
{
    public interface ICloneObjectsTranslator<TRootObject>
        where TRootObject : class, IRepositoryRootObject
    {
        bool TryTranslateRootObject(IReadOnlyRepositoryRootObject sourceRootObject,
                                    [MaybeNullWhen(false)] out TRootObject translatedRootObject);

        bool TryGetTranslatedObject(IReadOnlyRepositoryObject source,
                                    [MaybeNullWhen(false)] out IReadOnlyRepositoryObject translatedObject);
    }
}

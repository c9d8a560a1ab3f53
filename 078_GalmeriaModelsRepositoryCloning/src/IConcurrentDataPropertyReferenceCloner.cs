using Galmeria.Cloning.Data;
using Galmeria.ModelsRepository.Objects;

namespace Galmeria.ModelsRepository.Cloning;

/// <summary>
/// Clones the object that a reference field of a cloned owner points at; null drops the reference.
/// </summary>
public interface IConcurrentDataPropertyReferenceCloner
{
    IRepositoryObject? CloneObject(IReadWriteRepositoryRootObject destinationOwner,
                                   IReadOnlyRepositoryObject      sourceObject,
                                   ICloningSession                cloningSession,
                                   CloningParameters              cloningParameters);
}

/// <summary>
/// The cloner of references to objects of one kind; a reference field's descriptor names it.
/// </summary>
public interface IConcurrentDataPropertyReferenceCloner<in TCloneSource> : IConcurrentDataPropertyReferenceCloner
    where TCloneSource : class, IReadOnlyRepositoryObject
{
}

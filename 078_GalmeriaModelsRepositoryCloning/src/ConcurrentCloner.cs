using Galmeria.Cloning.Data;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.ModelsRepository.CloneComparer;
using Galmeria.ModelsRepository.Connection;
using Galmeria.ModelsRepository.Objects;
using Guard;

namespace Galmeria.ModelsRepository.Cloning;

/// <summary>
/// Clones a model with what it owns and references into a destination repository, one
/// <see cref="CloningSession"/> per call, through the registered reference cloners and clone
/// translators. A model that the destination already holds under its own id is translated, not
/// cloned again, unless new ids are forced.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
public sealed class ConcurrentCloner : ICloner
{
    private readonly IReadOnlyList<IConcurrentDataPropertyReferenceCloner> _referenceCloners;
    private readonly IReadOnlyList<IConcurrentObjectCloneTranslator> _translators;

    public ConcurrentCloner(IReadOnlyList<IConcurrentDataPropertyReferenceCloner> referenceCloners,
                            IReadOnlyList<IConcurrentObjectCloneTranslator> translators)
    {
        ThrowIf.Argument.IsNull(referenceCloners);
        ThrowIf.Argument.IsNull(translators);

        _referenceCloners = referenceCloners;
        _translators = translators;
    }

    public ICloneMap RestoreOrCloneModel<TModel>(ICloningRepositoryAccess destinationRepositoryConnection,
                                                 TModel sourceModel,
                                                 bool forceGeneratingNewId,
                                                 CloningParameters cloningParameters)
        where TModel : class, IReadOnlyRepositoryRootObject
    {
        ThrowIf.Argument.IsNull(destinationRepositoryConnection);
        ThrowIf.Argument.IsNull(sourceModel);
        ThrowIf.Argument.IsNull(cloningParameters);

        var session = new CloningSession(destinationRepositoryConnection, _referenceCloners, _translators, forceGeneratingNewId, cloningParameters);

        if (!forceGeneratingNewId && session.TryGetTranslatedRootObject(sourceModel, out var translatedModel))
        {
            session.AppendTranslatedPair(sourceModel, (IReadWriteRepositoryObject)translatedModel);
        }
        else
        {
            session.RestoreOrCloneRootObject(sourceModel);
            session.Complete();
        }

        return session.CloneMap;
    }
}

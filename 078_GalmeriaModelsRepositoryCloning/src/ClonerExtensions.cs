/*
 * Adds a shorter RestoreOrCloneModel overload that checks its three reference arguments and
 * forwards to the four-argument call on the cloner, supplying a newly created CloningParameters.
 */
using Galmeria.Cloning.Data;
using Galmeria.ModelsRepository.Connection;
using Galmeria.ModelsRepository.Objects;
using Guard;

namespace Galmeria.ModelsRepository.Cloning;

public static class ClonerExtensions
{
    public static ICloneMap RestoreOrCloneModel<TModel>(this ICloner cloner,
                                                        ICloningRepositoryAccess destinationRepositoryConnection,
                                                        TModel sourceModel,
                                                        bool forceGeneratingNewId)
        where TModel : class, IReadOnlyRepositoryRootObject
    {
        // All null checks run before the cloner is touched, so a null argument fails here rather
        // than inside the cloner; each call builds its own parameters object.
        ThrowIf.Argument.IsNull(cloner);
        ThrowIf.Argument.IsNull(destinationRepositoryConnection);
        ThrowIf.Argument.IsNull(sourceModel);

        return cloner.RestoreOrCloneModel(destinationRepositoryConnection,
                                          sourceModel,
                                          forceGeneratingNewId,
                                          new CloningParameters());
    }
}

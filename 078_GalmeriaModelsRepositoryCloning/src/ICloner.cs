using Galmeria.Cloning.Data;
using Galmeria.ModelsRepository.Connection;
using Galmeria.ModelsRepository.Objects;

namespace Galmeria.ModelsRepository.Cloning;

/// <summary>
/// Copies a model (a root object with what it owns and references) into a destination repository.
/// </summary>
public interface ICloner
{
    ICloneMap RestoreOrCloneModel<TModel>(ICloningRepositoryAccess destinationRepositoryConnection,
                                          TModel sourceModel,
                                          bool forceGeneratingNewId,
                                          CloningParameters cloningParameters)
        where TModel : class, IReadOnlyRepositoryRootObject;
}

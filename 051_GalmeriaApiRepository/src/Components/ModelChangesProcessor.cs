/*
 * Accepts model state, version control and local changes notifications and ignores all of them, so
 * repository changes trigger no reaction here.
 */
using System.Diagnostics.CodeAnalysis;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.DataProviderAccess;
using Galmeria.ModelsRepository.Implementation.Events;

namespace Galmeria.Api.Repository.Components;

[ExcludeFromCodeCoverage]
internal sealed class ModelChangesProcessor : IModelChangesProcessor, IDataProviderChangeReactor
{
    public void ModelStateChanged(IReadOnlyList<ChangeDescription> changeDescriptions) { }

    public void VCSChanged() { }

    public void LocalChangesListChanged() { }
}

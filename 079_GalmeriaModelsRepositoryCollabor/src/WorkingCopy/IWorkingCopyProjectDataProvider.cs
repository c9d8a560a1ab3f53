using Galmeria.Core.Container.ProjectScope;
using Galmeria.Collaboration.VCS;

namespace Galmeria.ModelsRepository.CollaborationDataProvider.WorkingCopy;

/// <summary>
/// The stored id of the commit the working copy stands on.
/// </summary>
internal interface IWorkingCopyProjectDataProvider : IProjectDataProvider
{
    CommitId CurrentCommitId { get; set; }
}

using Galmeria.Collaboration.VCS;
using Galmeria.ModelsRepository;
using Galmeria.ModelsRepository.DataProvider.TransactionDescriptions;
using Galmeria.RepositoryCommands.Base;

namespace Galmeria.RepositoryCommands.VCS.Handlers;

/// <summary>
/// Pushes the command's commit and its ancestors that the server project lacks.
/// </summary>
public sealed class ConcurrentPushSelectedCommitCommandHandler
{
    private readonly IConcurrentRepository _repository;

    public ConcurrentPushSelectedCommitCommandHandler(IConcurrentRepository repository)
    {
        Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));

        _repository = repository;
    }

    public bool TryHandle(PushSelectedCommitCommand command, out VcsCommandResult output)
    {
        Guard.ThrowIf.Argument.IsNull(command, nameof(command));

        // The exchange blocks until the server has answered; the repository stays write-locked meanwhile.
        var succeeded = VcsWriteTransaction.TryExecute(_repository, TransactionDescription.Default, connection => connection.PushToCommit(command.CommitId, CancellationToken.None), out var errorMessage);

        output = succeeded ? VcsCommandResult.Success : VcsCommandResult.Failure(errorMessage!);

        return succeeded;
    }
}

using Galmeria.ModelsRepository;
using Galmeria.ModelsRepository.DataProvider.TransactionDescriptions;
using Galmeria.RepositoryCommands.Base;

namespace Galmeria.RepositoryCommands.VCS.Handlers;

/// <summary>
/// Pulls what the repository lacks from its server project.
/// </summary>
public sealed class ConcurrentPullCommandHandler
{
    private readonly IConcurrentRepository _repository;

    public ConcurrentPullCommandHandler(IConcurrentRepository repository)
    {
        Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));

        _repository = repository;
    }

    public bool TryHandle(PullCommand command, out VcsCommandResult output)
    {
        Guard.ThrowIf.Argument.IsNull(command, nameof(command));

        // The exchange blocks until the server has answered; the repository stays write-locked meanwhile.
        var succeeded = VcsWriteTransaction.TryExecute(_repository, TransactionDescription.Default, connection => connection.Pull(CancellationToken.None), out var errorMessage);

        output = succeeded ? VcsCommandResult.Success : VcsCommandResult.Failure(errorMessage!);

        return succeeded;
    }
}

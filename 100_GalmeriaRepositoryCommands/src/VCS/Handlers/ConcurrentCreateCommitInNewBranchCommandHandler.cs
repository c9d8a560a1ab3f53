/*
 * Creates a commit with the command's message in a new branch with the command's name, inside a
 * VCS write transaction described as a commit. On success, the id returned by the step becomes the
 * output.
 */
using Galmeria.Collaboration.VCS;
using Galmeria.ModelsRepository;
using Galmeria.ModelsRepository.DataProvider.TransactionDescriptions;
using Galmeria.RepositoryCommands.Base;

namespace Galmeria.RepositoryCommands.VCS.Handlers;

/// <summary>
/// Commits the repository's local changes to a new branch; the output is the new commit.
/// </summary>
public sealed class ConcurrentCreateCommitInNewBranchCommandHandler
{
    private readonly IConcurrentRepository _repository;

    public ConcurrentCreateCommitInNewBranchCommandHandler(IConcurrentRepository repository)
    {
        Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));

        _repository = repository;
    }

    public bool TryHandle(CreateCommitInNewBranchCommand command, out IFallibleCommandOutput<CommitId> output)
    {
        Guard.ThrowIf.Argument.IsNull(command, nameof(command));

        // Uses the same transaction description as a plain commit. A failure of the step, such as
        // a clashing branch name thrown as an exception, arrives here as errorMessage.
        var succeeded = VcsWriteTransaction.TryExecute(_repository, TransactionDescription.Commit, connection => connection.CreateCommitInNewBranch(command.Message, command.BranchName), out var commitId, out var errorMessage);

        output = succeeded
            ? FallibleCommandOutput<CommitId>.Success(commitId!)
            : FallibleCommandOutput<CommitId>.Failure(errorMessage!);

        return succeeded;
    }
}

/*
 * Strips the command's commit inside a VCS write transaction. Success requires both that the
 * transaction ran and that TryStrip returned StripResult.Succeed.
 */
using Galmeria.Collaboration.VCS;
using Galmeria.ModelsRepository;
using Galmeria.ModelsRepository.DataProviderAccess;
using Galmeria.ModelsRepository.DataProvider.TransactionDescriptions;
using Galmeria.RepositoryCommands.Base;

namespace Galmeria.RepositoryCommands.VCS.Handlers;

/// <summary>
/// Strips a local commit and its descendants from the repository; a commit the server has, or one under uncommitted changes, is refused.
/// </summary>
public sealed class ConcurrentStripCommandHandler
{
    private readonly IConcurrentRepository _repository;

    public ConcurrentStripCommandHandler(IConcurrentRepository repository)
    {
        Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));

        _repository = repository;
    }

    public bool TryHandle(StripCommand command, out IFallibleCommandOutput<EmptyOutput> output)
    {
        Guard.ThrowIf.Argument.IsNull(command, nameof(command));

        // stripResult is only meaningful when succeeded is true. A refused or throwing transaction
        // already carries its own errorMessage.
        var succeeded = VcsWriteTransaction.TryExecute(_repository, TransactionDescription.Default, connection => connection.TryStrip(command.CommitId), out var stripResult, out var errorMessage);

        // A transaction that ran but stripped nothing is still a failure for the caller.
        if (succeeded && stripResult != StripResult.Succeed)
        {
            succeeded = false;
            // NonlocalCommit gets its own message. Any other non-success result gets the
            // uncommitted-changes message.
            errorMessage = stripResult == StripResult.NonlocalCommit
                ? $"The commit {command.CommitId} is not a local commit: it is the empty commit or the server has it."
                : $"The commit {command.CommitId} cannot be stripped while the working copy has uncommitted changes on it.";
        }

        output = succeeded
            ? FallibleCommandOutput<EmptyOutput>.Success(EmptyOutput.Instance)
            : FallibleCommandOutput<EmptyOutput>.Failure(errorMessage!);

        return succeeded;
    }
}

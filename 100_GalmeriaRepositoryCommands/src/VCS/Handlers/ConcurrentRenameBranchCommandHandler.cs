/*
 * Renames the command's branch inside a VCS write transaction with the default description. The
 * outcome is wrapped as a fallible output that carries no result.
 */
using Galmeria.ModelsRepository;
using Galmeria.ModelsRepository.DataProvider.TransactionDescriptions;
using Galmeria.RepositoryCommands.Base;

namespace Galmeria.RepositoryCommands.VCS.Handlers;

/// <summary>
/// Renames a branch of the repository.
/// </summary>
public sealed class ConcurrentRenameBranchCommandHandler
{
    private readonly IConcurrentRepository _repository;

    public ConcurrentRenameBranchCommandHandler(IConcurrentRepository repository)
    {
        Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));

        _repository = repository;
    }

    public bool TryHandle(RenameBranchCommand command, out IFallibleCommandOutput<EmptyOutput> output)
    {
        Guard.ThrowIf.Argument.IsNull(command, nameof(command));

        // A refused transaction or an exception from RenameBranch becomes a failure carrying its
        // message. Nothing is thrown to the caller.
        var succeeded = VcsWriteTransaction.TryExecute(_repository, TransactionDescription.Default, connection => connection.RenameBranch(command.BranchId, command.NewName), out var errorMessage);

        output = succeeded
            ? FallibleCommandOutput<EmptyOutput>.Success(EmptyOutput.Instance)
            : FallibleCommandOutput<EmptyOutput>.Failure(errorMessage!);

        return succeeded;
    }
}

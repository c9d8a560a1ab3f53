/*
 * Runs the repository's checkout to the command's commit in a VCS write transaction described as a
 * checkout. It turns the outcome into a fallible output that carries no result.
 */
using Galmeria.Collaboration.VCS;
using Galmeria.ModelsRepository;
using Galmeria.ModelsRepository.DataProvider.TransactionDescriptions;
using Galmeria.RepositoryCommands.Base;

namespace Galmeria.RepositoryCommands.VCS.Handlers;

/// <summary>
/// Moves the working copy of the repository to the command's commit.
/// </summary>
public sealed class ConcurrentCheckoutCommandHandler
{
    private readonly IConcurrentRepository _repository;

    public ConcurrentCheckoutCommandHandler(IConcurrentRepository repository)
    {
        Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));

        _repository = repository;
    }

    public bool TryHandle(CheckoutCommand command, out IFallibleCommandOutput<EmptyOutput> output)
    {
        Guard.ThrowIf.Argument.IsNull(command, nameof(command));

        // VcsWriteTransaction sets errorMessage to the refusal text or the exception message
        // whenever it returns false. The ! below relies on that.
        var succeeded = VcsWriteTransaction.TryExecute(_repository, TransactionDescription.Checkout, connection => connection.Checkout(command.CommitId), out var errorMessage);

        output = succeeded
            ? FallibleCommandOutput<EmptyOutput>.Success(EmptyOutput.Instance)
            : FallibleCommandOutput<EmptyOutput>.Failure(errorMessage!);

        return succeeded;
    }
}

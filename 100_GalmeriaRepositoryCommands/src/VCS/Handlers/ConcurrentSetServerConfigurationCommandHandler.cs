/*
 * Passes the command's configuration to the repository's SetNewConfiguration inside a VCS write
 * transaction with the default description. The outcome is wrapped as a fallible output with no
 * result.
 */
using Galmeria.ModelsRepository;
using Galmeria.ModelsRepository.DataProvider.TransactionDescriptions;
using Galmeria.RepositoryCommands.Base;

namespace Galmeria.RepositoryCommands.VCS.Handlers;

/// <summary>
/// Attaches the repository to the command's server project.
/// </summary>
public sealed class ConcurrentSetServerConfigurationCommandHandler
{
    private readonly IConcurrentRepository _repository;

    public ConcurrentSetServerConfigurationCommandHandler(IConcurrentRepository repository)
    {
        Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));

        _repository = repository;
    }

    public bool TryHandle(SetServerConfigurationCommand command, out IFallibleCommandOutput<EmptyOutput> output)
    {
        Guard.ThrowIf.Argument.IsNull(command, nameof(command));

        // A refused transaction or an exception from SetNewConfiguration turns into a failure
        // carrying its message.
        var succeeded = VcsWriteTransaction.TryExecute(_repository, TransactionDescription.Default, connection => connection.SetNewConfiguration(command.Configuration), out var errorMessage);

        output = succeeded
            ? FallibleCommandOutput<EmptyOutput>.Success(EmptyOutput.Instance)
            : FallibleCommandOutput<EmptyOutput>.Failure(errorMessage!);

        return succeeded;
    }
}

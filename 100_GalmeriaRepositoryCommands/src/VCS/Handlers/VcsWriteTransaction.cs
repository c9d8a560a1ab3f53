using Galmeria.ModelsRepository;
using Galmeria.ModelsRepository.Connection;
using Galmeria.ModelsRepository.DataProvider.TransactionDescriptions;

namespace Galmeria.RepositoryCommands.VCS.Handlers;

/// <summary>
/// Runs one version-control step in a VCS write transaction of the repository (under its write lock,
/// rolled back when the step throws). A repository that refuses the transaction, or a step that throws
/// (the server refused, the project is not attached, a branch name clashes), is a failure with its reason.
/// </summary>
internal static class VcsWriteTransaction
{
    public static bool TryExecute<T>(
        IConcurrentRepository repository,
        TransactionDescription description,
        Func<VCSWriteConnection, T> step,
        out T? result,
        out string? errorMessage)
    {
        Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));
        Guard.ThrowIf.Argument.IsNull(step, nameof(step));

        T? stepResult = default;

        try
        {
            if (!repository.TryExecuteVCSWriteTransaction(connection => stepResult = step(connection), description))
            {
                result = default;
                errorMessage = "The repository refused the transaction (it is corrupted or read-only).";
                return false;
            }
        }
        catch (Exception exception)
        {
            result = default;
            errorMessage = exception.Message;
            return false;
        }

        result = stepResult;
        errorMessage = null;
        return true;
    }

    public static bool TryExecute(
        IConcurrentRepository repository,
        TransactionDescription description,
        Action<VCSWriteConnection> step,
        out string? errorMessage)
        => TryExecute(repository, description, connection =>
        {
            step(connection);
            return EmptyOutputMarker;
        }, out _, out errorMessage);

    private static readonly object EmptyOutputMarker = new();
}

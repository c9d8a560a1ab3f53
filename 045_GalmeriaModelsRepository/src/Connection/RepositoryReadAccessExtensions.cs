/*
 * Turns the read access's InterruptionRequired flag into the standard OperationCanceledException,
 * for callers that poll at points of their choice.
 */
namespace Galmeria.ModelsRepository.Connection;

[SourceCodeFile("PRITAVIK-CO-00472", "rev_9")]
public static class RepositoryReadAccessExtensions
{
    public static void ThrowIfCancellationRequested(this IRepositoryReadAccess readAccess)
    {
        Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));

        if (readAccess.InterruptionRequired)
            throw new OperationCanceledException();
    }
}

/*
 * Sealed serializable exception whose sole constructor sets no message or inner exception.
 */
namespace Galmeria.ModelsRepository.Implementation.Connection;

[Serializable]
public sealed class NoAccessToRepositoryException : Exception
{
    public NoAccessToRepositoryException()
    {
    }
}

/*
 * Exception with an empty message that wraps, as its inner exception, whatever made a repository
 * rollback fail.
 */
using System.ComponentModel;

namespace Galmeria.ModelsRepository.Connection
{
    [Serializable]
    public sealed class RollbackException : Exception
    {
        [Localizable(false)]
        public RollbackException(Exception innerException) : base(string.Empty, innerException)
        {
            
        }
    }
}

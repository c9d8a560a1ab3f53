/*
 * Sealed exception for invalid projects; message required non-null, inner exception optional.
 */
using Guard;

namespace Galmeria.Core.Container.ProjectScope
{
    public sealed class InvalidProjectException : Exception
    {
        public InvalidProjectException(string message, Exception? innerException = null)
            : base(message, innerException)
        {
            Guard.ThrowIf.Argument.IsNull(message);
        }
    }
}

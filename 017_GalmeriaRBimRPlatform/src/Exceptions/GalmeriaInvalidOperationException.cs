/*
 * A sealed exception subtype that passes its message on to the Galmeria base exception.
 */
namespace Galmeria.RBim.RPlatform.Exceptions
{
    public sealed class GalmeriaInvalidOperationException : GalmeriaException
    {
        public GalmeriaInvalidOperationException(string message) : base(message)
        {
        }
    }
}

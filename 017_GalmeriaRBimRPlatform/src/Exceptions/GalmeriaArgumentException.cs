/*
 * A sealed exception subtype that passes its message to the Galmeria base exception.
 */
namespace Galmeria.RBim.RPlatform.Exceptions
{
    public sealed class GalmeriaArgumentException : GalmeriaException
    {
        public GalmeriaArgumentException(string message) : base(message)
        {
        }
    }
}
